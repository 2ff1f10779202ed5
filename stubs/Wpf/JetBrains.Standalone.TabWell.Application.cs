// Stand-in for the maker's WPF standalone launcher: it runs the component host with a WPF engine,
// whose main loop is WPF's dispatcher and whose main window is the shell's.
using System.Reflection;
using System.Threading;
using System.Windows.Threading;
using JetBrains.Application;
using JetBrains.Application.Components;
using JetBrains.Application.BuildScript.Application;
using JetBrains.Application.Environment;
using JetBrains.Application.Hosting;
using JetBrains.Application.Threading;
using JetBrains.Lifetimes;
using JetBrains.Standalone.TabWell.StdApplicationUI.MainWindow;

namespace JetBrains.Standalone.TabWell.Application
{
  public static class StandaloneLauncher
  {
    /// <summary>
    /// Runs the host in the environment zone until its main window closes.
    /// </summary>
    public static int RunApplication<TEnvironmentZone>(string hostName) =>
      JetHost.New
        .OnEngine(new WpfEngine())
        .OnPackagesInFlatFolderOfAssembly(Assembly.GetEntryAssembly())
        .Hosted(HostInfo.CreateForCurrentWave(hostName))
        .InEnvironmentZone<TEnvironmentZone>()
        .CreateAndRun()
        .ErrorCode;
  }

  public sealed class WpfEngine : IHostEngine
  {
    private Dispatcher myDispatcher;

    public void Start(JetThreading threading)
    {
      myDispatcher = Dispatcher.CurrentDispatcher;
      threading.Dispatcher.Attach(Thread.CurrentThread, action => myDispatcher.BeginInvoke(action));
      JetBrains.UI.Wpf.MessageBox.MessageBox.ShowPlatformMessagesOn(myDispatcher);
    }

    public void Run(ComponentContainer shell, Lifetime shellLifetime)
    {
      var shutdown = shell.GetComponent<ApplicationShutdownRequests>();
      var window = shell.GetComponent<TabWellMainWindow>().Window;
      window.Closed += (_, __) => shutdown.ShutdownRequested(ApplicationShutdownRequests.ShutdownErrorStatus.Normal);
      shellLifetime.OnTermination(() => myDispatcher.BeginInvokeShutdown(DispatcherPriority.Normal));
      window.Show();
      Dispatcher.Run();
    }
  }
}
