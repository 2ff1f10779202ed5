/*
 * Marks this namespace's components as needing the shared common zone to be active.
 */
using JetBrains.Application.BuildScript.Application.Zones;
using JetBrains.Common.Util.Shell;

namespace JetBrains.dotTrace.Configuration2Xml.Templates {
  [ZoneMarker, JetBrains.Annotations.UsedImplicitly]
  public class ZoneMarker : IRequire<IDotCommonSharedZone> {
  }
}
