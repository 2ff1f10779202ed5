// Stand-in for the maker's application host: builds the environment and shell containers from the
// components of a folder's assemblies, runs the main loop until shutdown is requested, and returns
// the exit code.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using JetBrains.Application.BuildScript.Application;
using JetBrains.Application.BuildScript.Application.Zones;
using JetBrains.Application.Catalogs;
using JetBrains.Application.Components;
using JetBrains.Application.Environment;
using JetBrains.Application.Environment.HostParameters;
using JetBrains.Application.Threading;
using JetBrains.Lifetimes;
using JetBrains.Util;
using JetBrains.Util.Logging;

namespace JetBrains.Application
{
  /// <summary>
  /// A request ends the shell lifetime and with it the host's main loop.
  /// </summary>
  public class ApplicationShutdownRequests
  {
    private readonly LifetimeDefinition myShellLifetime;

    public enum ShutdownErrorStatus
    {
      Normal = 0,
      SUCCESS = 0,
      Error = 1
    }

    private readonly System.Collections.Generic.List<Func<bool>> myVetoes = new System.Collections.Generic.List<Func<bool>>();

    /// <summary>
    /// While the lifetime lasts, a request without status asks the callback first; false keeps
    /// the application running.
    /// </summary>
    public void AddCloseVeto(Lifetime lifetime, Func<bool> canClose) => lifetime.Bracket(() => myVetoes.Add(canClose), () => myVetoes.Remove(canClose));

    /// <summary>
    /// The user asks to close the application; it ends unless a close-up controller objects.
    /// </summary>
    public bool ShutdownRequested()
    {
      foreach (var canClose in myVetoes.ToArray())
        if (!canClose()) return false;
      ShutdownRequested(ShutdownErrorStatus.Normal);
      return true;
    }

    public ApplicationShutdownRequests(LifetimeDefinition shellLifetime) { myShellLifetime = shellLifetime; }

    public ShutdownErrorStatus? Status { get; private set; }

    public Lifetime ShellLifetime => myShellLifetime.Lifetime;

    public void ShutdownRequested(ShutdownErrorStatus status)
    {
      if (Status == null) Status = status;
      myShellLifetime.Terminate();
    }
  }
}

namespace JetBrains.Application
{
  /// <summary>
  /// Decides whether a request to close the application may go on.
  /// </summary>
  public class ApplicationCloseUpController
  {
    public ApplicationCloseUpController(Lifetime lifetime, ApplicationShutdownRequests shutdowner) =>
      shutdowner.AddCloseVeto(lifetime, CanClose);

    public virtual bool CanClose() => true;
  }
}

namespace JetBrains.Application.Environment.HostParameters
{
  /// <summary>
  /// Adds one instance, made by the given factory, to the environment container.
  /// </summary>
  public class CustomComponentHostMixin
  {
    public CustomComponentHostMixin(Func<object> factory) { Factory = factory; }

    public Func<object> Factory { get; }
  }
}

namespace JetBrains.Application.Environment
{
  /// <summary>
  /// The branding a host shows when no product component brands it.
  /// </summary>
  public sealed class HostWindowBranding : IWindowBranding
  {
    public HostWindowBranding(string productDisplayName) { ProductDisplayName = productDisplayName; }

    public string ProductDisplayName { get; }
  }
}

namespace JetBrains.Application.Hosting
{
  /// <summary>
  /// Runs the host's main loop: the console engine on the calling thread, a UI engine in its own
  /// loop.
  /// </summary>
  public interface IHostEngine
  {
    void Start(JetThreading threading);
    void Run(ComponentContainer shell, Lifetime shellLifetime);
  }

  /// <summary>
  /// A UI framework's loop that the console engine runs the main thread's actions in, where one is
  /// there, so the windows a console program shows get their messages.
  /// </summary>
  public interface IMainThreadLoop
  {
    void Run(JetThreading threading, Lifetime shellLifetime);
  }

  public sealed class ConsoleEngine : IHostEngine
  {
    private JetThreading myThreading;

    public void Start(JetThreading threading) => myThreading = threading;

    public void Run(ComponentContainer shell, Lifetime shellLifetime)
    {
      var loop = shell.TryGetComponent<IMainThreadLoop>();
      if (loop != null) loop.Run(myThreading, shellLifetime);
      else myThreading.Dispatcher.Run(shellLifetime);
    }
  }

  public sealed class HostResult
  {
    public HostResult(int errorCode) { ErrorCode = errorCode; }

    public int ErrorCode { get; }
  }

  public sealed class JetHost
  {
    private readonly ILogger myLogger = Logger.GetLogger<JetHost>();
    private readonly System.Collections.Generic.List<CustomComponentHostMixin> myMixins =
      new System.Collections.Generic.List<CustomComponentHostMixin>();
    private string myFolder;
    private HostInfo myHostInfo = HostInfo.CreateForCurrentWave("Host");
    private Type myEnvironmentZone;
    private IHostEngine myEngine = new ConsoleEngine();

    public static JetHost New => new JetHost();

    /// <summary>
    /// The main loop runs on the calling thread; message boxes print their caption and text.
    /// </summary>
    public JetHost OnConsoleEngine() => OnEngine(new ConsoleEngine());

    public JetHost OnEngine(IHostEngine engine)
    {
      myEngine = engine;
      return this;
    }

    public JetHost OnPackagesInFlatFolderOfAssembly(Assembly assembly)
    {
      myFolder = Path.GetDirectoryName(assembly.Location);
      return this;
    }

    public JetHost Hosted(HostInfo hostInfo)
    {
      myHostInfo = hostInfo;
      return this;
    }

    public JetHost InEnvironmentZone<TZone>()
    {
      myEnvironmentZone = typeof(TZone);
      return this;
    }

    public JetHost CustomAdd(CustomComponentHostMixin mixin)
    {
      myMixins.Add(mixin);
      return this;
    }

    /// <summary>
    /// Builds the containers, runs the main loop until shutdown, and returns the exit code: that
    /// of the shutdown request, or 1 when a component failed to start.
    /// </summary>
    public HostResult CreateAndRun()
    {
      var threading = new JetThreading();
      myEngine.Start(threading);
      using (var environmentLifetime = new LifetimeDefinition())
      {
        ComponentContainer shell;
        try
        {
          shell = CreateShell(environmentLifetime.Lifetime, threading);
        }
        catch (Exception e)
        {
          myLogger.Error(e, "The host failed to start");
          return new HostResult((int) ApplicationShutdownRequests.ShutdownErrorStatus.Error);
        }

        var shutdown = shell.GetComponent<ApplicationShutdownRequests>();
        myEngine.Run(shell, shutdown.ShellLifetime);
        return new HostResult((int) (shutdown.Status ?? ApplicationShutdownRequests.ShutdownErrorStatus.Normal));
      }
    }

    /// <summary>
    /// Builds the environment and shell containers from the folder's components whose zones are
    /// active, and creates those that are not created on demand.
    /// </summary>
    public ComponentContainer CreateShell(Lifetime lifetime, JetThreading threading)
    {
      var catalog = PartCatalog.FromFolder(myFolder, myLogger);
      var activeZones = catalog.GetActiveZones(myEnvironmentZone);
      if (System.Environment.OSVersion.Platform == PlatformID.Win32NT) activeZones.Add(typeof(IWindowsNtHostZone));
      // Internal mode (/Internal=true on the command line) shows what the maker's internal builds show.
      if (new ProductCommandLine(System.Environment.GetCommandLineArgs().Skip(1)).TryGetKeyValue("Internal") == "true")
        activeZones.Add(typeof(IInternalVisibilityZone));
      var shellLifetime = lifetime.CreateNested();
      var environment = new ComponentContainer(lifetime, "Environment");
      environment.RegisterInstance(myHostInfo);
      environment.RegisterInstance(catalog);
      environment.RegisterInstance(threading);
      environment.RegisterInstance(new ApplicationShutdownRequests(shellLifetime));
      environment.RegisterInstance(myLogger);
      environment.RegisterInstance(new ApplicationPackages());
      foreach (var mixin in myMixins) environment.RegisterInstance(mixin.Factory());
      if (environment.TryGetComponent(typeof(IProductCommandLine)) == null)
        environment.RegisterInstance(new ProductCommandLine(System.Environment.GetCommandLineArgs().Skip(1)));
      environment.Register(catalog.GetComponents<EnvironmentComponentAttribute>(activeZones));
      if (environment.TryGetComponent(typeof(IWindowBranding)) == null)
        environment.RegisterInstance(new HostWindowBranding(myHostInfo.HostName));

      var shell = new ComponentContainer(shellLifetime.Lifetime, "Shell", environment);
      shell.Register(catalog.GetComponents<ShellComponentAttribute>(activeZones));
      environment.Compose();
      shell.Compose();
      return shell;
    }
  }
}
