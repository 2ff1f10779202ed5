namespace JetBrains.Common.SnapshotManagement
{
  /// <summary>
  /// A snapshot in the list of recent ones.
  /// </summary>
  public interface IRecentSnapshot
  {
  }

  /// <summary>
  /// Saves, opens, imports, exports and removes recent snapshots.
  /// </summary>
  public interface IRecentSnapshotsUtils
  {
  }
}
