/*
 * Parts in this namespace require the IStandaloneTabWellWpfUIEnvZone zone.
 */
using JetBrains.Application.BuildScript.Application.Zones;

namespace JetBrains.Common.UI.Shell.Standalone.TabWell
{
  [ZoneMarker]
  public class ZoneMarker : IRequire<IStandaloneTabWellWpfUIEnvZone>;
}
