/*
 * Zone activator for this application. It has no body, so the zones it turns on are given only by
 * the fifteen IActivate interfaces it implements. These cover the product, shared, source view,
 * snapshot, timeline, profiler, subsystem, gateway and local-side zones. Adding or removing a zone
 * means editing that interface list and keeping the matching using directive.
 */
using JetBrains.Application.Environment;
using JetBrains.Common.DevenvGateway.Interface;
using JetBrains.Common.SnapshotManagement.Zones;
using JetBrains.Common.SubsystemsManagement;
using JetBrains.Common.SystemModulesOptionsManager;
using JetBrains.Common.Timeline.Framework.Interface;
using JetBrains.Common.Util.Shell;
using JetBrains.Common.Util.Shell.Remoting.Zones;
using JetBrains.DotTrace.Common.DalInterface.Zones;
using JetBrains.DotTrace.DalInterface.Zones;
using JetBrains.DotTrace.DataStructures.Zones;
using JetBrains.dotTrace.Snapshot.Performance.Interface;
using JetBrains.dotTrace.ShellBase.ProductZone;
using JetBrains.Profiler.Zones;
using JetBrains.SourceView.SourceServices.Interface;

namespace JetBrains.dotTrace.Starter
{
	/// <summary>
	/// The ZoneActivator attribute together with the generic interfaces is the whole declaration.
	/// </summary>
	[ZoneActivator]
	public class Activator : 
    IActivate<IDotTraceProductZone>,
    IActivate<IDotCommonSharedZone>,
    IActivate<IDotCommonSourceViewZone>,
    IActivate<IDotTraceSnapshotReadersZone>,
    IActivate<ITimelineFrameworkZone>,
    IActivate<IDotCommonSystemModulesZone>,
    IActivate<ISubsystemsManagementZone>,
    IActivate<IPerformanceProfilerZone>,
    IActivate<ILiveRecentSnapshotManagementZone>,
    IActivate<IDevEnvGatewayZone>,
    IActivate<IWpfUIProfilerZone>,
    IActivate<ISnapshotDataZone>,
    IActivate<IPerformanceSnapshotZone>,
    IActivate<IDotTraceZone>,
    IActivate<ILocalSideZone>
	{ }
}
