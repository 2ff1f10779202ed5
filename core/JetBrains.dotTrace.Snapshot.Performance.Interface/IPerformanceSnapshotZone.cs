using JetBrains.Application.BuildScript.Application.Zones;

namespace JetBrains.dotTrace.Snapshot.Performance.Interface
{
  /// <summary>
  /// Opened performance snapshots.
  /// </summary>
  public interface IPerformanceSnapshotZone : IZone
  {
  }
}
