/*
 * Marks components in this namespace as requiring both the internal launcher zone and the timeline
 * framework zone.
 */
#region Using Directives

using JetBrains.Application.BuildScript.Application.Zones;
using JetBrains.Profiler.InternalLauncher;
using JetBrains.Common.Timeline.Framework.Interface;

#endregion

namespace JetBrains.DotTraceLauncher.ShellComponents
{
  [ZoneMarker]
  public class ZoneMarker : IRequire<IInternalLauncherZone>, IRequire<ITimelineFrameworkZone>
  { }
}
