/*
 * Declares that the viewer's parts require the dotTrace product zone, the common system modules
 * zone and the viewer opener zone together.
 */
using JetBrains.Application.BuildScript.Application.Zones;
using JetBrains.dotTrace.ShellBase.ProductZone;
using JetBrains.Common.SystemModulesOptionsManager;
using JetBrains.Common.Util.Shell;

namespace JetBrains.dotTrace.Viewer
{
  [ZoneMarker]
  public class ZoneMarker : IRequire<IDotTraceProductZone>, IRequire<IDotCommonSystemModulesZone>, IRequire<IViewerOpenerZone>
  {
  }
}
