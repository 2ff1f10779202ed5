// Stand-in for the maker's main-thread dispatcher where WPF runs: a console host's main thread runs
// its actions in WPF's loop, which also gives the windows it shows their messages.
using System.Threading;
using System.Windows.Threading;
using JetBrains.Application.BuildScript.Application.Zones;
using JetBrains.Application.Hosting;
using JetBrains.Lifetimes;

namespace JetBrains.Application.Threading
{
  [ShellComponent]
  [ZoneMarker(typeof(IWpfUIEnvZone))]
  public sealed class WpfMainThreadLoop : IMainThreadLoop
  {
    public void Run(JetThreading threading, Lifetime shellLifetime)
    {
      var dispatcher = Dispatcher.CurrentDispatcher;
      threading.Dispatcher.Attach(Thread.CurrentThread, action => dispatcher.BeginInvoke(action));
      shellLifetime.OnTermination(() => dispatcher.BeginInvokeShutdown(DispatcherPriority.Normal));
      Dispatcher.Run();
    }
  }
}
