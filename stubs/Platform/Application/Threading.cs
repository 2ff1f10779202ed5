// Stand-in for the maker's threading: one main loop that runs queued actions on the host's main
// thread until the shell lifetime ends.
using System;
using System.Collections.Concurrent;
using System.Threading;
using JetBrains.Lifetimes;

namespace JetBrains.Application.Threading
{
  public interface IThreading
  {
    JetDispatcher Dispatcher { get; }
    ReentrancyGuard ReentrancyGuard { get; }
    void Queue(Lifetime lifetime, string name, Action action);
    void QueueAt(Lifetime lifetime, string name, TimeSpan delay, Action action);
  }

  public sealed class JetDispatcher
  {
    private readonly BlockingCollection<Action> myQueue = new BlockingCollection<Action>();
    private Thread myThread;
    private Action<Action> myPost;

    public bool CheckAccess() => myThread == null || myThread == Thread.CurrentThread;

    public void AssertAccess()
    {
      if (!CheckAccess()) throw new InvalidOperationException("Must be called on the main thread.");
    }

    /// <summary>
    /// Hands queued actions, those waiting too, to another main loop that runs on the given thread.
    /// </summary>
    public void Attach(Thread thread, Action<Action> post)
    {
      myThread = thread;
      myPost = post;
      while (myQueue.TryTake(out var action))
        if (action != null) post(action);
    }

    /// <summary>
    /// Runs the action now on the main thread, else queues it there.
    /// </summary>
    public void BeginOrInvoke(string name, Action action)
    {
      if (CheckAccess()) action();
      else BeginInvoke(name, action);
    }

    public void BeginInvoke(string name, Action action)
    {
      if (myPost != null) myPost(action);
      else myQueue.Add(action);
    }

    /// <summary>
    /// Runs the action on the main thread and returns after it has run.
    /// </summary>
    public void Invoke(string name, Action action)
    {
      if (CheckAccess())
      {
        action();
        return;
      }
      using (var done = new ManualResetEventSlim())
      {
        Exception error = null;
        BeginInvoke(name, () =>
        {
          try { action(); }
          catch (Exception e) { error = e; }
          finally { done.Set(); }
        });
        done.Wait();
        if (error != null) throw error;
      }
    }

    /// <summary>
    /// Runs queued actions on the calling thread until the lifetime ends.
    /// </summary>
    public void Run(Lifetime lifetime)
    {
      myThread = Thread.CurrentThread;
      lifetime.OnTermination(() => myQueue.Add(null));
      while (lifetime.IsAlive)
      {
        var action = myQueue.Take();
        try
        {
          action?.Invoke();
        }
        catch (Exception e)
        {
          JetBrains.Util.Logging.Logger.GetLogger<JetDispatcher>().Error(e);
        }
      }
    }
  }

  /// <summary>
  /// Guards code that must run on the main loop's thread.
  /// </summary>
  public sealed class ReentrancyGuard
  {
    private readonly JetDispatcher myDispatcher;

    public ReentrancyGuard(JetDispatcher dispatcher) { myDispatcher = dispatcher; }

    /// <summary>
    /// The guard of the main loop that started last.
    /// </summary>
    public static ReentrancyGuard Current { get; private set; }

    internal void MakeCurrent() => Current = this;

    /// <summary>
    /// Runs the action now on the main thread, or queues it there.
    /// </summary>
    public void ExecuteOrQueue(string name, Action action, JetBrains.Util.Threading.Tasks.TaskPriority priority = JetBrains.Util.Threading.Tasks.TaskPriority.Normal)
    {
      if (myDispatcher.CheckAccess()) action();
      else myDispatcher.BeginInvoke(name, action);
    }

    public void AssertGuarded()
    {
      if (!myDispatcher.CheckAccess())
        throw new InvalidOperationException("Must be called on the main thread under the reentrancy guard.");
    }
  }

  /// <summary>
  /// The shell's locks: the main thread that holds them is the host's threading.
  /// </summary>
  public interface IShellLocks
  {
  }

  /// <summary>
  /// The pool of worker threads that background tasks run on.
  /// </summary>
  [JetBrains.Application.ShellComponent]
  public sealed class WorkerThreadShop
  {
  }

  public static class ThreadingEx
  {
    public static void ExecuteOrQueue(this IThreading threading, string name, Action action) =>
      threading.ReentrancyGuard.ExecuteOrQueue(name, action);
  }

  public sealed class JetThreading : IThreading, IShellLocks
  {
    public JetThreading()
    {
      ReentrancyGuard = new ReentrancyGuard(Dispatcher);
      ReentrancyGuard.MakeCurrent();
    }

    public JetDispatcher Dispatcher { get; } = new JetDispatcher();

    public ReentrancyGuard ReentrancyGuard { get; }

    public void Queue(Lifetime lifetime, string name, Action action) =>
      Dispatcher.BeginInvoke(name, () =>
      {
        if (lifetime.IsAlive) action();
      });

    public void QueueAt(Lifetime lifetime, string name, TimeSpan delay, Action action)
    {
      var timer = new Timer(_ => Queue(lifetime, name, action));
      lifetime.AddDispose(timer);
      timer.Change(delay, System.Threading.Timeout.InfiniteTimeSpan);
    }
  }
}

namespace JetBrains.Util.Concurrency
{
  public static class JetThreadApartment
  {
    /// <summary>
    /// Puts the calling thread into the single-threaded apartment where the runtime supports it.
    /// </summary>
    public static void STAThread()
    {
      if (Thread.CurrentThread.GetApartmentState() != ApartmentState.STA)
        Thread.CurrentThread.TrySetApartmentState(ApartmentState.STA);
    }
  }
}
