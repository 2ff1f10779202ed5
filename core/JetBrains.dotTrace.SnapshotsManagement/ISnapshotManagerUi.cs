using System;
using JetBrains.Annotations;
using JetBrains.Application.Progress;
using JetBrains.Util;

namespace JetBrains.dotTrace.SnapshotsManagement
{
  /// <summary>
  /// The dialogs and messages of opening, saving and closing snapshots.
  /// </summary>
  public interface ISnapshotManagerUi
  {
    void ShowError([NotNull] string errorStr, [CanBeNull] string description = null);

    [CanBeNull]
    FileSystemPath OpenSnapshotDialog();

    [CanBeNull]
    FileSystemPath SaveSnapshotDialog([CanBeNull] string preferredName);

    /// <summary>
    /// Runs the task with a progress indicator; false when it failed or was cancelled.
    /// </summary>
    bool ExecuteTask([NotNull] string taskName, [NotNull] Action<IProgressIndicator> task);
  }
}
