/*
 * Makes the Activator namespace require the Avalonia timeline environment zone.
 */
using JetBrains.Application.BuildScript.Application.Zones;
using JetBrains.TimelineViewer.Avalonia.BuildScript;

namespace JetBrains.TimelineViewer.Avalonia.Activator
{
  [ZoneMarker]
  public class ZoneMarker :
    IRequire<IAvaloniaTimelineEnvironmentZone>
  {
  }
}
