using JetBrains.Application.BuildScript.Application.Zones;
using JetBrains.Profiler.InternalLauncher;

namespace JetBrains.DotTrace.Sessions
{
  [ZoneMarker]
  public class ZoneMarker : IRequire<IInternalLauncherZone>
  {
  }
}
