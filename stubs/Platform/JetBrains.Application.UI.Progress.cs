// Stand-in for the maker's task runners: a task runs with a progress indicator, on the calling
// thread or on a thread of its own, and the caller waits for it.
using System;
using System.Threading.Tasks;
using JetBrains.Application;
using JetBrains.Application.Parts;
using JetBrains.Application.Progress;
using JetBrains.Lifetimes;

namespace JetBrains.Application.UI.Progress
{
  /// <summary>
  /// Shows the progress of a task in the foreground; here nothing is shown.
  /// </summary>
  public interface IForegroundProgressPresenter
  {
  }

  [ShellComponent(Instantiation.DemandAnyThreadSafe)]
  public sealed class ForegroundProgressPresenter : IForegroundProgressPresenter
  {
  }

  public interface ITaskExecutor
  {
    /// <summary>
    /// False when the task was cancelled.
    /// </summary>
    bool ExecuteTask(string name, TaskCancelable cancelable, Action<IProgressIndicator> task);
  }

  [ShellComponent(Instantiation.DemandAnyThreadSafe)]
  public sealed class UITaskExecutor
  {
    public ITaskExecutor SingleThreaded { get; } = new Executor(false);
    public ITaskExecutor FreeThreaded { get; } = new Executor(true);

    private sealed class Executor : ITaskExecutor
    {
      private readonly bool myOwnThread;

      public Executor(bool ownThread) { myOwnThread = ownThread; }

      public bool ExecuteTask(string name, TaskCancelable cancelable, Action<IProgressIndicator> task)
      {
        try
        {
          using (var lifetime = new LifetimeDefinition())
            if (myOwnThread) Task.Run(() => task(new ProgressIndicator(lifetime.Lifetime))).Wait();
            else task(new ProgressIndicator(lifetime.Lifetime));
          return true;
        }
        catch (Exception e) when (e is OperationCanceledException || e.InnerException is OperationCanceledException)
        {
          return false;
        }
      }
    }
  }
}
