/*
 * Declares that parts in this namespace need the performance, WPF UI and timeline profiler zones
 * and IDotCommonSharedZone to be active.
 */
using JetBrains.Application.BuildScript.Application.Zones;
using JetBrains.Profiler.Zones;
using JetBrains.Common.Util.Shell;

namespace JetBrains.dotTrace.Configuration2Xml.Product
{
  [ZoneMarker]
  public class ZoneMarker : IRequire<IPerformanceProfilerZone>, IRequire<IWpfUIProfilerZone>,
                            IRequire<ITimelineProfilerZone>, IRequire<IDotCommonSharedZone>
  {
  }
}
