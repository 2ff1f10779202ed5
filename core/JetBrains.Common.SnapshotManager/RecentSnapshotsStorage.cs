/*
 * Keeps an in-memory list of snapshot entries, newest last, and looks them up by index file path.
 * Add reuses the newest non-hidden entry for a path instead of appending another. Hidden entries
 * stay in the list but lookups skip them, while TryRemoveSnapshot drops an entry outright. Saving
 * rewrites an entry's path and clears its temporary flag in place.
 */
using System.Collections.Generic;
using System.Linq;
using JetBrains.Application;
using JetBrains.Application.Parts;
using JetBrains.Common.SnapshotManagement;
using JetBrains.DataFlow;
using JetBrains.Util;

namespace JetBrains.Common.SnapshotManager
{
  /// <summary>
  /// The snapshots opened in this session, newest last. A hidden entry is marked removed and no
  /// longer found; saving a temporary entry moves it to the saved place.
  /// </summary>
  [ShellComponent(Instantiation.DemandAnyThreadSafe)]
  public class RecentSnapshotsStorage : IRecentSnapshotsStorage
  {
    /// <summary>
    /// Order matters: Find takes the last match, so the newest entry wins when two share a path.
    /// </summary>
    private readonly List<RecentSnapshot> mySnapshots = new List<RecentSnapshot>();

    /// <summary>
    /// An existing entry is returned unchanged even when isTemporary differs; a hidden entry is not
    /// reused, so a fresh one is appended for its path.
    /// </summary>
    public IRecentSnapshot Add(FileSystemPath indexFile, bool isTemporary)
    {
      var found = Find(indexFile);
      if (found != null) return found;
      var snapshot = new RecentSnapshot(indexFile, isTemporary);
      mySnapshots.Add(snapshot);
      return snapshot;
    }

    public bool TryLoadReadonlySnapshot(FileSystemPath indexFile, out IRecentSnapshot snapshot)
    {
      snapshot = Find(indexFile);
      return snapshot != null;
    }

    public bool TrySetSnapshotAsSaved(IRecentSnapshot snapshot, FileSystemPath savedLocation)
    {
      // After this, lookups must use savedLocation, since the old path no longer matches the
      // entry.
      if (!mySnapshots.Contains(snapshot)) return false;
      snapshot.IndexFilePath.Value = savedLocation;
      snapshot.IsTemporary.Value = false;
      return true;
    }

    public bool TryHideSnapshotAndMarkRemoved(IRecentSnapshot snapshot)
    {
      // The hidden entry stays in the list, so TryRemoveSnapshot can still drop it later.
      if (!(snapshot is RecentSnapshot recent) || !mySnapshots.Contains(recent)) return false;
      recent.IsRemoved = true;
      return true;
    }

    /// <summary>
    /// Removes by reference; gives false for another implementation or an entry already removed.
    /// </summary>
    public bool TryRemoveSnapshot(IRecentSnapshot snapshot) => snapshot is RecentSnapshot recent && mySnapshots.Remove(recent);

    private RecentSnapshot Find(FileSystemPath indexFile) => mySnapshots.LastOrDefault(s => !s.IsRemoved && s.IndexFilePath.Value == indexFile);

    private sealed class RecentSnapshot : IRecentSnapshot
    {
      public RecentSnapshot(FileSystemPath indexFile, bool isTemporary)
      {
        IndexFilePath = new Property<FileSystemPath>("IndexFilePath", indexFile);
        IsTemporary = new Property<bool>("IsTemporary", isTemporary);
      }

      public IProperty<FileSystemPath> IndexFilePath { get; }
      public IProperty<bool> IsTemporary { get; }
      public bool IsRemoved { get; set; }

      /// <summary>
      /// For example, index file run1.dtp gives run1.
      /// </summary>
      public string CreateExportFileName() => IndexFilePath.Value.NameWithoutExtension;
    }
  }
}
