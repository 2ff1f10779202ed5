using System.Linq;
using JetBrains.Application.Parts;
using JetBrains.dotTrace.SnapShotApi.Performance;

namespace JetBrains.dotTrace.SnapShotApi
{
  /// <summary>
  /// A snapshot is valid when its call tree has a root and every node's parent stands before it.
  /// </summary>
  [SnapshotComponent("", Instantiation.DemandAnyThreadSafe)]
  public class SnapshotStructureValidator : ISnapshotStructureValidator
  {
    public SnapshotStructureValidator(PerformanceSnapshot snapshot)
    {
      var nodes = snapshot.CallTree?.Nodes;
      IsSnapshotValid = nodes != null && nodes.Count > 0 && nodes[0].Parent < 0 && nodes.Skip(1).All(n => n.Parent >= 0);
    }

    public bool IsSnapshotValid { get; }
  }
}
