// Stand-in for the maker's Avalonia standalone launcher: it runs the component host with the
// Avalonia engine, whose main loop is Avalonia's and whose main window is the shell's.
using System;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using Avalonia;
using Avalonia.Threading;
using JetBrains.Application;
using JetBrains.Application.Components;
using JetBrains.Application.BuildScript.Application;
using JetBrains.Application.Environment;
using JetBrains.Application.Hosting;
using JetBrains.Application.Threading;
using JetBrains.Lifetimes;
using JetBrains.Standalone.Shell.Avalonia.MainWindow;
using JetBrains.UI.Avalonia.Xaml;
using JetBrains.Util;
using JetBrains.Util.Media.Imaging;

namespace JetBrains.UI.Avalonia.Xaml
{
  /// <summary>
  /// The Avalonia application class whose styles and resources the shell uses.
  /// </summary>
  public sealed class ApplicationXaml
  {
    private Type myApplicationType = typeof(global::Avalonia.Application);

    public static ApplicationXaml Create() => new ApplicationXaml();

    public ApplicationXaml WithApplication<TApplication>() where TApplication : global::Avalonia.Application, new()
    {
      myApplicationType = typeof(TApplication);
      return this;
    }

    public global::Avalonia.Application CreateApplication() => (global::Avalonia.Application) Activator.CreateInstance(myApplicationType);

    /// <summary>
    /// Adds the application class's styles and resources to the running application, on its main
    /// thread.
    /// </summary>
    public Task SetupIntoCurrentAppAsync(Lifetime lifetime, IThreading threading)
    {
      var done = new TaskCompletionSource<bool>();
      threading.Queue(lifetime, "SetupIntoCurrentApp", () =>
      {
        var application = CreateApplication();
        application.Initialize();
        global::Avalonia.Application.Current.Styles.AddRange(application.Styles);
        global::Avalonia.Application.Current.Resources.MergedDictionaries.Add(application.Resources);
        done.SetResult(true);
      });
      return done.Task;
    }
  }
}

namespace JetBrains.Standalone.Shell.Avalonia.Application
{
  public static class StandaloneLauncher
  {
    /// <summary>
    /// Stand-in: no debugger is waited for.
    /// </summary>
    public static void WaitForDebugger(string[] args)
    {
    }

    /// <summary>
    /// Stand-in: there is no maintenance run (installer registration) on this machine.
    /// </summary>
    public static void CheckMaintenanceRun(string[] args, ByteArrayIconGroup macIcon)
    {
    }

    /// <summary>
    /// Runs the host in the environment zone until its main window closes; the splash images are
    /// not shown.
    /// </summary>
    public static int RunApplication<TEnvironmentZone>(string hostName, RasterDeviceImages eapSplash, RasterDeviceImages rtmSplash,
      ByteArrayIconGroup icon, ByteArrayIconGroup macIcon, string productName, ApplicationXaml xaml) =>
      JetHost.New
        .OnEngine(new AvaloniaEngine(productName, icon, xaml))
        .OnPackagesInFlatFolderOfAssembly(Assembly.GetEntryAssembly())
        .Hosted(HostInfo.CreateForCurrentWave(hostName))
        .InEnvironmentZone<TEnvironmentZone>()
        .CreateAndRun()
        .ErrorCode;
  }

  public sealed class AvaloniaEngine : IHostEngine
  {
    private readonly string myProductName;
    private readonly ByteArrayIconGroup myIcon;
    private readonly ApplicationXaml myXaml;
    private global::Avalonia.Application myApplication;

    public AvaloniaEngine(string productName, ByteArrayIconGroup icon, ApplicationXaml xaml)
    {
      myProductName = productName;
      myIcon = icon;
      myXaml = xaml;
    }

    public void Start(JetThreading threading)
    {
      AppBuilder.Configure(() => myApplication = myXaml.CreateApplication()).UsePlatformDetect().SetupWithoutStarting();
      threading.Dispatcher.Attach(Thread.CurrentThread, action => Dispatcher.UIThread.Post(action));
      MessageBox.Presenter = (caption, text) => Dispatcher.UIThread.Post(() => MessageWindow.Show(caption, text));
    }

    public void Run(ComponentContainer shell, Lifetime shellLifetime)
    {
      var shutdown = shell.GetComponent<ApplicationShutdownRequests>();
      var window = new ShellMainWindow(shell, myProductName, myIcon);
      window.Closed += (_, __) => shutdown.ShutdownRequested(ApplicationShutdownRequests.ShutdownErrorStatus.Normal);
      window.Show();
      var stop = new CancellationTokenSource();
      shellLifetime.OnTermination(() => Dispatcher.UIThread.Post(stop.Cancel));
      Dispatcher.UIThread.MainLoop(stop.Token);
    }
  }
}
