/*
 * Code in the Product namespace needs all four listed zones: the Avalonia timeline environment,
 * timeline product, Avalonia UI environment and shared dotCommon zones.
 */
using JetBrains.Application.BuildScript.Application.Zones;
using JetBrains.Common.Util.Shell;
using JetBrains.Timeline.Standalone;
using JetBrains.TimelineViewer.Avalonia.BuildScript;

namespace JetBrains.TimelineViewer.Avalonia.Product
{
  [ZoneMarker]
  public class ZoneMarker :
    IRequire<IAvaloniaTimelineEnvironmentZone>,
    IRequire<ITimelineProductZone>,
    IRequire<IAvaloniaUIEnvZone>,
    IRequire<IDotCommonSharedZone>
  {
  }
}
