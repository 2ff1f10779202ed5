using System;
using System.Threading.Tasks;
using JetBrains.Application.Threading;

namespace JetBrains.Common.Util.Tasks.Impl
{
  /// <summary>
  /// The thread of a dispatcher that runs apartment-bound work.
  /// </summary>
  public sealed class StaThreadDispatcher
  {
    private readonly JetDispatcher myDispatcher;

    public StaThreadDispatcher(JetDispatcher dispatcher) { myDispatcher = dispatcher; }

    public void Invoke(Action action) => myDispatcher.Invoke("StaThreadDispatcher", action);
  }

  /// <summary>
  /// Runs functions on a dispatcher's thread and hands back their results as tasks.
  /// </summary>
  public sealed class DispatcherTaskScheduler
  {
    private readonly AsyncLifetime myLifetime;
    private readonly StaThreadDispatcher myDispatcher;

    public DispatcherTaskScheduler(AsyncLifetime lifetime, StaThreadDispatcher dispatcher)
    {
      myLifetime = lifetime;
      myDispatcher = dispatcher;
    }

    public Task<T> Schedule<T>(Func<object, T> function) =>
      Task.Run(() =>
      {
        var result = default(T);
        if (myLifetime.Lifetime.IsAlive) myDispatcher.Invoke(() => result = function(null));
        return result;
      });
  }
}
