using JetBrains.Application.BuildScript.Application.Zones;

namespace JetBrains.DotTrace.Common.DalInterface.Zones
{
  /// <summary>
  /// The data of opened snapshots.
  /// </summary>
  public interface ISnapshotDataZone : IZone
  {
  }
}
