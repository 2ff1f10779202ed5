/*
 * Declares that the components in this namespace require the WPF UI environment, profiler and
 * WinForms profiler zones.
 */
using JetBrains.Application.BuildScript.Application.Zones;
using JetBrains.Profiler.Zones;

namespace JetBrains.Timeline.WinFormsUI
{
  [ZoneMarker]
  public sealed class ZoneMarker : IRequire<IWpfUIEnvZone>, IRequire<IProfilerZone>, IRequire<IWinFormsUIProfilerZone>
  {
  }
}
