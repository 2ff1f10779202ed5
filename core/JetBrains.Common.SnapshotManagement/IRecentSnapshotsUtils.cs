namespace JetBrains.Common.SnapshotManagement
{
  /// <summary>
  /// Saves, opens, imports, exports and removes recent snapshots.
  /// </summary>
  public interface IRecentSnapshotsUtils
  {
  }
}
