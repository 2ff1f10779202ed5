/*
 * Declares that this namespace requires both the timeline framework zone and the internal launcher
 * zone.
 */
using JetBrains.Application.BuildScript.Application.Zones;
using JetBrains.Common.Timeline.Framework.Interface;

namespace JetBrains.Profiler.InternalLauncher.SnapshotManagement
{
  [ZoneMarker]
  public class ZoneMarker : IRequire<ITimelineFrameworkZone>, IRequire<IInternalLauncherZone>
  {
  }
}
