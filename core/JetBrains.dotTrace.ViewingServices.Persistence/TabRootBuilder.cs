using System.Linq;
using JetBrains.Application.Parts;
using JetBrains.dotTrace.SnapShotApi.Nodes;
using JetBrains.dotTrace.SnapShotApi.Performance;
using JetBrains.dotTrace.SnapShotApi.Signatures;
using JetBrains.dotTrace.SnapShotViews.Model;
using JetBrains.dotTrace.SnapShotViews.Performance.TabRoots;

namespace JetBrains.dotTrace.ViewingServices.Persistence
{
  /// <summary>
  /// Makes the snapshot's tabs from its stored call tree.
  /// </summary>
  [SnapshotComponent("", Instantiation.DemandAnyThreadSafe)]
  public class TabRootBuilder : ITabRootBuilder
  {
    private readonly PerformanceSnapshot mySnapshot;

    public TabRootBuilder(PerformanceSnapshot snapshot) { mySnapshot = snapshot; }

    /// <summary>
    /// The whole call tree: its stored roots.
    /// </summary>
    public CallTreeTabRoot BuildSnapshotTabRoot() =>
      new CallTreeTabRoot(mySnapshot.PresentableName(), mySnapshot.Nodes.Where(n => n.Record.Parent < 0).Select(n => Node(n)).ToList());

    public ITabRoot BuildDiffTabRoot(ITabRoot first, ITabRoot second, out string errorMessage)
    {
      errorMessage = null;
      if (first is CallTreeTabRoot a && second is CallTreeTabRoot b) return new DiffTabRoot(a, b);
      errorMessage = "Only call tree tabs can be compared";
      return null;
    }

    /// <summary>
    /// The thread's node, named "Thread id" as the profiler stores it; null when there is none.
    /// </summary>
    public ITabRoot BuildThreadTabRoot(uint threadId)
    {
      var name = "Thread " + threadId;
      var threads = mySnapshot.Nodes.Where(n => n.Record.Name == name || n.Record.Name.StartsWith(name + " (")).Select(n => Node(n)).ToList();
      return threads.Count == 0 ? null : new CallTreeTabRoot(name, threads);
    }

    public bool CanCreateCallTreeNodeTabRoot(ICallTreeNode<IMeasureNode> node) => node is PerformanceTreeNodeBase;

    /// <summary>
    /// The call's subtree; merged, every call of its function in one node.
    /// </summary>
    public ITabRoot CreateCallTreeNodeTabRoot(ICallTreeNode<IMeasureNode> node, ICallTreeNode<IMeasureNode> root, ISnapshotView view, bool merged)
    {
      var nodes = merged ? mySnapshot.LoadAllNodes(node.FunctionId, null, null) : node.GetStorageNodes();
      return new CallTreeTabRoot(mySnapshot.GetSignature(node.FunctionId).ToString(FunctionSignature.Options.Short),
        new ICallTreeNode<IMeasureNode>[] {SnapshotTreeNode.CreateNode(nodes, mySnapshot)});
    }

    private ICallTreeNode<IMeasureNode> Node(DotTrace.DalInterface.Performance.CallTree.CallTreeSectionNode node) =>
      SnapshotTreeNode.CreateNode(new[] {node}, mySnapshot);
  }
}
