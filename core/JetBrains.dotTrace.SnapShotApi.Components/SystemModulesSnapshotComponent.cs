using JetBrains.Application.Parts;

namespace JetBrains.dotTrace.SnapShotApi.Components
{
  /// <summary>
  /// The snapshot's system modules, whose calls navigation steps over.
  /// </summary>
  [SnapshotComponent("", Instantiation.DemandAnyThreadSafe)]
  public class SystemModulesSnapshotComponent
  {
  }
}
