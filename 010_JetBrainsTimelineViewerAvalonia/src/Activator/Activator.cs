/*
 * Activates nine zones for this application through the ZoneActivator attribute and its IActivate
 * interfaces: timeline product, viewer and view-model zones, the profiler zones, dotTrace, recent
 * snapshot management and the local side. The class has no members, so changing which zones are on
 * means editing this interface list.
 */
using JetBrains.Application.Environment;
using JetBrains.Common.SnapshotManagement.Zones;
using JetBrains.Common.Util.Shell.Remoting.Zones;
using JetBrains.DotTrace.DataStructures.Zones;
using JetBrains.DotTrace.Features.Zones;
using JetBrains.Profiler.Zones;
using JetBrains.Timeline.Standalone;
using JetBrains.Timeline.ViewModel;

namespace JetBrains.TimelineViewer.Avalonia.Activator
{
  [ZoneActivator]
  public class Activator : IActivate<ITimelineProductZone>, 
                           IActivate<ITimelineViewerZone>,
                           IActivate<IProfilerZone>,
                           IActivate<ILiveRecentSnapshotManagementZone>,
                           IActivate<ITimelineProfilerZone>,
                           IActivate<IPerformanceProfilerZone>,
                           IActivate<IDotTraceZone>,
                           IActivate<ILocalSideZone>,
                           IActivate<ITimelineViewModelZone>
  {
  }
}
