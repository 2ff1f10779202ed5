/*
 * Makes this namespace's components require the timeline product zone.
 */
using JetBrains.Application.BuildScript.Application.Zones;

namespace JetBrains.Timeline.Standalone
{
  [ZoneMarker]
  public class ZoneMarker : IRequire<ITimelineProductZone>
  {
  }
}
