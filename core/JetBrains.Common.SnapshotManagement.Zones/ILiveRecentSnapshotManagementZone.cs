/*
 * Declares an empty zone interface, derived from IZone, with no members.
 */
using JetBrains.Application.BuildScript.Application.Zones;

namespace JetBrains.Common.SnapshotManagement.Zones
{
  public interface ILiveRecentSnapshotManagementZone : IZone
  {
  }
}
