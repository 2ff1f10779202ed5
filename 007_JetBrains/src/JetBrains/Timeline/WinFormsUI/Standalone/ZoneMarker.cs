/*
 * Ties the components in this namespace to the Timeline product zone, which they require.
 */
using JetBrains.Application.BuildScript.Application.Zones;
using JetBrains.Timeline.Standalone;

namespace JetBrains.Timeline.WinFormsUI.Standalone
{
  [ZoneMarker]
  public sealed class ZoneMarker : IRequire<ITimelineProductZone>
  {
  }
}
