// Stand-in for the maker's application host: builds the environment and shell containers from the
// components of a folder's assemblies, runs the main loop until shutdown is requested, and returns
// the exit code.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using JetBrains.Application.BuildScript.Application;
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
      Error = 1
    }

    public ApplicationShutdownRequests(LifetimeDefinition shellLifetime) { myShellLifetime = shellLifetime; }

    public ShutdownErrorStatus? Status { get; private set; }

    public void ShutdownRequested(ShutdownErrorStatus status)
    {
      if (Status == null) Status = status;
      myShellLifetime.Terminate();
    }
  }
}

namespace JetBrains.Application.Environment.HostParameters
{
  public sealed class HostInfo
  {
    private HostInfo(string hostName) { HostName = hostName; }

    public string HostName { get; }

    public static HostInfo CreateForCurrentWave(string hostName) => new HostInfo(hostName);
  }
}

namespace JetBrains.Application.Environment
{
  /// <summary>
  /// Adds one instance, made by the given factory, to the environment container.
  /// </summary>
  public class CustomComponentHostMixin
  {
    public CustomComponentHostMixin(Func<object> factory) { Factory = factory; }

    public Func<object> Factory { get; }
  }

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

    public static JetHost New => new JetHost();

    /// <summary>
    /// The main loop runs on the calling thread; message boxes print their caption and text.
    /// </summary>
    public JetHost OnConsoleEngine() => this;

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
      var catalog = PartCatalog.FromFolder(myFolder, myLogger);
      var activeZones = catalog.GetActiveZones(myEnvironmentZone);
      var threading = new JetThreading();
      using (var environmentLifetime = new LifetimeDefinition())
      {
        var shellLifetime = environmentLifetime.Lifetime.CreateNested();
        var shutdown = new ApplicationShutdownRequests(shellLifetime);
        var environment = new ComponentContainer(environmentLifetime.Lifetime, "Environment");
        environment.RegisterInstance(myHostInfo);
        environment.RegisterInstance(threading);
        environment.RegisterInstance(shutdown);
        environment.RegisterInstance(myLogger);
        foreach (var mixin in myMixins) environment.RegisterInstance(mixin.Factory());
        environment.Register(catalog.GetComponents<EnvironmentComponentAttribute>(activeZones));
        if (environment.TryGetComponent(typeof(IWindowBranding)) == null)
          environment.RegisterInstance(new HostWindowBranding(myHostInfo.HostName));

        var shell = new ComponentContainer(shellLifetime.Lifetime, "Shell", environment);
        shell.Register(catalog.GetComponents<ShellComponentAttribute>(activeZones));
        try
        {
          environment.Compose();
          shell.Compose();
        }
        catch (Exception e)
        {
          myLogger.Error(e, "The host failed to start");
          return new HostResult((int) ApplicationShutdownRequests.ShutdownErrorStatus.Error);
        }

        threading.Dispatcher.Run(shellLifetime.Lifetime);
        return new HostResult((int) (shutdown.Status ?? ApplicationShutdownRequests.ShutdownErrorStatus.Normal));
      }
    }
  }
}
