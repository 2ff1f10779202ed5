/*
 * Declares that the launcher's root namespace requires the WPF UI environment zone.
 */
using JetBrains.Application.BuildScript.Application.Zones;

namespace JetBrains.Profiler.InternalLauncher
{
  [ZoneMarker]
  public class ZoneMarker : IRequire<IWpfUIEnvZone>
  {
  }
}
