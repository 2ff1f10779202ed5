using JetBrains.Application.BuildScript.Application.Zones;

namespace JetBrains.DotTrace.DalInterface.Zones
{
  /// <summary>
  /// The readers of performance snapshots.
  /// </summary>
  public interface IDotTraceSnapshotReadersZone : IZone
  {
  }
}
