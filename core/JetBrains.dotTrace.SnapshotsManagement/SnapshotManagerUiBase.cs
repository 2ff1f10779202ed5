/*
 * Implements ExecuteTask on top of a generic RunTask that each host supplies. The progress-only
 * task is wrapped into a delegate that returns a result.
 */
using System;
using JetBrains.Application.Progress;
using JetBrains.Application.UI.Progress;
using JetBrains.Lifetimes;
using JetBrains.Util;

namespace JetBrains.dotTrace.SnapshotsManagement
{
  public delegate UiTaskResult<T> UiTaskDelegate<T>(Lifetime lifetime, IProgressIndicator progress, IForegroundProgressPresenter presenter);

  public sealed class UiTaskResult<T>
  {
    public UiTaskResult(T value) { Value = value; }

    public T Value { get; }
  }

  /// <summary>
  /// A snapshot manager UI that runs tasks the way its host shows progress.
  /// </summary>
  public abstract class SnapshotManagerUiBase : ISnapshotManagerUi
  {
    public abstract bool? CanCloseSnapshotRequest();
    public abstract void ShowError(string errorStr, string description = null);
    public abstract FileSystemPath OpenSnapshotDialog();
    public abstract FileSystemPath SaveSnapshotDialog(string preferredName);

    public bool ExecuteTask(string taskName, Action<IProgressIndicator> task)
    {
      // Runs under the eternal lifetime and is marked as cancelable.
      var result = RunTask(Lifetime.Eternal, (lifetime, progress, presenter) =>
      {
        task(progress);
        return new UiTaskResult<bool>(true);
      }, taskName, TaskCancelable.Yes);
      // A null result from RunTask gives false. When the task completes, the wrapped delegate
      // returns true, so ExecuteTask returns true.
      return result != null && result.Value;
    }

    /// <summary>
    /// Hosts return null when no result is produced; ExecuteTask reads null as false.
    /// </summary>
    protected abstract UiTaskResult<T> RunTask<T>(Lifetime lifetime, UiTaskDelegate<T> uiTask, string taskName, TaskCancelable taskType);
  }
}
