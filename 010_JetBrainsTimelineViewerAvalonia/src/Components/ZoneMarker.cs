/*
 * Components here need both the Avalonia timeline environment zone and the local side zone.
 */
using JetBrains.Application.BuildScript.Application.Zones;
using JetBrains.Common.Util.Shell.Remoting.Zones;
using JetBrains.TimelineViewer.Avalonia.BuildScript;

namespace JetBrains.TimelineViewer.Avalonia.Components
{
  [ZoneMarker]
  public class ZoneMarker :
    IRequire<IAvaloniaTimelineEnvironmentZone>, IRequire<ILocalSideZone>
  {
  }
}
