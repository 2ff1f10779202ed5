/*
 * Lists the zones this namespace's components require: the source-view, shared and standalone UI
 * environment zones.
 */
using JetBrains.Application.BuildScript.Application.Zones;
using JetBrains.Common.Util.Shell;
using JetBrains.SourceView.SourceServices.Interface;

namespace JetBrains.SourceView.ViewModels.Actions
{
  [ZoneMarker]
  public class ZoneMarker : IRequire<IDotCommonSourceViewZone>,
    IRequire<IDotCommonSharedZone>,
    IRequire<IStandaloneUIEnvZone>
  {
  }
}
