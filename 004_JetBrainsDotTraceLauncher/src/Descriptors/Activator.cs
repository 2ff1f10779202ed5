/*
 * Declares a zone activator implementing IActivate for six zones: the shared, internal launcher,
 * viewer opener, timeline framework, performance profiler and timeline profiler zones.
 */
#region Using Directives

using JetBrains.Application.Environment;
using JetBrains.Common.Timeline.Framework.Interface;
using JetBrains.Common.Util.Shell;
using JetBrains.Profiler.InternalLauncher;
using JetBrains.Profiler.Zones;

#endregion

namespace JetBrains.DotTraceLauncher.Descriptors
{
  [ZoneActivator]
  public class Activator : IActivate<IDotCommonSharedZone>, IActivate<IInternalLauncherZone>,
    IActivate<IViewerOpenerZone>, IActivate<ITimelineFrameworkZone>, IActivate<IPerformanceProfilerZone>
      , IActivate<ITimelineProfilerZone>
  { }
}
