/*
 * Turns on five product zones for this application: the ZoneActivator attribute marks the class,
 * and the zones are named by its IActivate interface list, not by any member.
 */
using JetBrains.Application.Environment;
using JetBrains.Common.Util.Shell;
using JetBrains.DotTrace.DataStructures.Zones;
using JetBrains.Profiler.Zones;

namespace JetBrains.dotTrace.Configuration2Xml.Descriptors
{
  [ZoneActivator]
  public class Activator : IActivate<IWpfUIProfilerZone>,
    IActivate<IPerformanceProfilerZone>,
    IActivate<ITimelineProfilerZone>,
    IActivate<IDotCommonSharedZone>,
    IActivate<IDotTraceZone>
  {
  }
}
