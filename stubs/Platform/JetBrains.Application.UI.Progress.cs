// Stand-in for the maker's task runners: a task runs at once on the calling thread with a progress
// indicator.
using System;
using JetBrains.Application;
using JetBrains.Application.Parts;
using JetBrains.Application.Progress;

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
    public ITaskExecutor SingleThreaded { get; } = new CallingThreadExecutor();

    private sealed class CallingThreadExecutor : ITaskExecutor
    {
      public bool ExecuteTask(string name, TaskCancelable cancelable, Action<IProgressIndicator> task)
      {
        try
        {
          task(NullProgressIndicator.Create());
          return true;
        }
        catch (OperationCanceledException)
        {
          return false;
        }
      }
    }
  }
}
