using JetBrains.Application.DataContext;
using JetBrains.Common.SnapshotManagement;

namespace JetBrains.dotTrace.SnapShotApi.Performance
{
  public static class DataConstants
  {
    /// <summary>
    /// The opened snapshot.
    /// </summary>
    public static readonly DataConstant<PerformanceSnapshot> Snapshot = new DataConstant<PerformanceSnapshot>("Snapshot");

    /// <summary>
    /// The recent-snapshot entry of the opened snapshot.
    /// </summary>
    public static readonly DataConstant<IRecentSnapshot> RecentSnapshot = new DataConstant<IRecentSnapshot>("RecentSnapshot");
  }
}
