/*
 * Ties this namespace to the internal launcher zone.
 */
namespace JetBrains.Profiler.InternalLauncher.Templates
{
  using Application.BuildScript.Application.Zones;

  [ZoneMarker]
  public class ZoneMarker : IRequire<IInternalLauncherZone>
  {
  }
}
