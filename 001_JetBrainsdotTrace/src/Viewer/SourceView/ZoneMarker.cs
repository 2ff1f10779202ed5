using JetBrains.Application.BuildScript.Application.Zones;
using JetBrains.Common.Util.Shell;
using JetBrains.SourceView.SourceServices.Interface;

namespace JetBrains.dotTrace.Viewer.SourceView
{
  /// <summary>
  /// The source view window stands on the source view's view models, which need the standalone UI.
  /// </summary>
  [ZoneMarker]
  public class ZoneMarker : IRequire<IDotCommonSourceViewZone>, IRequire<IStandaloneUIEnvZone>
  {
  }
}
