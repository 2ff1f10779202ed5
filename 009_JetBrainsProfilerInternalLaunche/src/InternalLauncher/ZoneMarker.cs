/*
 * Declares that components in this namespace require the internal launcher zone.
 */
using JetBrains.Application.BuildScript.Application.Zones;

namespace JetBrains.Profiler.InternalLauncher.InternalLauncher
{
  [ZoneMarker]
  public class ZoneMarker : IRequire<IInternalLauncherZone>
  {
  }
}
