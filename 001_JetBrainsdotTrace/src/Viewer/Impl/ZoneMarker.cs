/*
 * Marks this namespace's parts as requiring IDotCommonSharedZone to be active.
 */
using JetBrains.Application.BuildScript.Application.Zones;
using JetBrains.Common.Util.Shell;

namespace JetBrains.dotTrace.Viewer.Impl
{
  [ZoneMarker]
  public class ZoneMarker : IRequire<IDotCommonSharedZone>
  {
  }
}
