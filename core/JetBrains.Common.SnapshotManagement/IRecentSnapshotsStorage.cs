using JetBrains.Util;

namespace JetBrains.Common.SnapshotManagement
{
  public interface IRecentSnapshotsStorage
  {
    /// <summary>
    /// Adds the snapshot, or gives its entry when it is there already.
    /// </summary>
    IRecentSnapshot Add(FileSystemPath indexFile, bool isTemporary);

    bool TryLoadReadonlySnapshot(FileSystemPath indexFile, out IRecentSnapshot snapshot);
    bool TrySetSnapshotAsSaved(IRecentSnapshot snapshot, FileSystemPath savedLocation);
    bool TryHideSnapshotAndMarkRemoved(IRecentSnapshot snapshot);
    bool TryRemoveSnapshot(IRecentSnapshot snapshot);
  }
}
