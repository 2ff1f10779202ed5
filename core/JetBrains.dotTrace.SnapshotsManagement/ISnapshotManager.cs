using System;
using JetBrains.Annotations;
using JetBrains.DataFlow;
using JetBrains.dotTrace.SnapShotApi;
using JetBrains.Lifetimes;
using JetBrains.Util;

namespace JetBrains.dotTrace.SnapshotsManagement
{
  /// <summary>
  /// The snapshot the viewer shows: one at a time.
  /// </summary>
  public interface ISnapshotManager
  {
    IProperty<ISnapshot> CurrentSnapshot { get; }

    void Open([NotNull] FileSystemPath indexFile, [CanBeNull] string presentableName, [NotNull] string reason);

    void Close();

    /// <summary>
    /// Asks where to save the snapshot and copies it there; false when nothing was saved.
    /// </summary>
    bool SaveSnapshotAs([NotNull] ISnapshot snapshot, [NotNull] Action<FileSystemPath> onSaved, [CanBeNull] string preferredName);

    /// <summary>
    /// Opens another snapshot beside the current one for the lifetime; null when it cannot open.
    /// </summary>
    [CanBeNull]
    ISnapshot OpenAside(Lifetime lifetime, [NotNull] FileSystemPath indexFile);
  }
}
