/*
 * Makes this namespace's components require IDotCommonSystemModulesZone through a zone marker.
 */
using JetBrains.Application.BuildScript.Application.Zones;

namespace JetBrains.Common.SystemModulesOptionsManager
{
  [ZoneMarker]
  public class ZoneMarker : IRequire<IDotCommonSystemModulesZone>
  {
  }
}
