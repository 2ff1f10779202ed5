/*
 * Parts in this namespace require both IDotCommonSharedZone and IStandaloneUIEnvZone.
 */
using JetBrains.Application.BuildScript.Application.Zones;
using JetBrains.Common.Util.Shell;

namespace JetBrains.Common.UI.Shell.Standalone
{
  [ZoneMarker]
  public class ZoneMarker : IRequire<IDotCommonSharedZone>, IRequire<IStandaloneUIEnvZone>
  {
  }
}
