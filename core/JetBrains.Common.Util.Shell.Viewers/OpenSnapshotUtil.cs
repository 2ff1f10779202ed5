using JetBrains.Application;
using JetBrains.Application.BuildScript.Application.Zones;
using JetBrains.Application.Parts;

namespace JetBrains.Common.Util.Shell.Viewers
{
  [ZoneMarker]
  public class ZoneMarker : IRequire<IViewerOpenerZone>
  {
  }

  /// <summary>
  /// Opens a snapshot in the viewer that reads its format.
  /// </summary>
  [ShellComponent(Instantiation.DemandAnyThreadSafe)]
  public class OpenSnapshotUtil
  {
  }
}
