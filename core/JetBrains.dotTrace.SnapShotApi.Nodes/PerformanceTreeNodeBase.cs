/*
 * Wraps one or more stored call tree nodes as one view node, summing their calls and times, and
 * creates single-node parents and children by scanning the snapshot's flat node list. Time is
 * recomputed on each read, applying the GainManager's gains when the snapshot has that component.
 */
using System.Collections.Generic;
using System.Linq;
using JetBrains.Common.Util.Metadata;
using JetBrains.DotTrace.DalInterface.Performance.CallTree;
using JetBrains.dotTrace.SnapShotApi.Components;
using JetBrains.dotTrace.SnapShotApi.Performance;
using JetBrains.dotTrace.SnapShotApi.Signatures;

namespace JetBrains.dotTrace.SnapShotApi.Nodes
{
  /// <summary>
  /// A node of the snapshot's call tree over the stored nodes it stands for; its time and calls are
  /// their sums, each function's own time scaled by its time adjustment.
  /// </summary>
  public abstract class PerformanceTreeNodeBase : ICallTreeNode<IMeasureNode>, IMeasureNode
  {
    /// <summary>
    /// FunctionId reads the first entry, so an empty node list makes it throw.
    /// </summary>
    private readonly List<CallTreeSectionNode> myNodes;

    protected PerformanceTreeNodeBase(IEnumerable<CallTreeSectionNode> nodes, PerformanceSnapshot snapshot)
    {
      myNodes = nodes.ToList();
      Snapshot = snapshot;
    }

    public PerformanceSnapshot Snapshot { get; }
    public FunctionId FunctionId => myNodes[0].FunctionId;
    public IMeasureNode Measure => this;
    /// <summary>
    /// Gains are looked up on every read, so a SetGain shows in the next read without rebuilding
    /// the node.
    /// </summary>
    public long TimeMicroseconds => myNodes.Sum(n => Time(n, Snapshot.ComponentContainer.TryGetComponent<GainManager>()?.Gains));
    public int Calls => myNodes.Sum(n => n.Record.Calls);
    public FunctionSignature Signature => Snapshot.GetSignature(FunctionId);
    public bool HasParents => myNodes.Any(n => n.Record.Parent >= 0);

    public IEnumerable<ICallTreeNode<IMeasureNode>> GetParents() =>
      myNodes.Where(n => n.Record.Parent >= 0).Select(n => SnapshotTreeNode.CreateNode(new[] {Snapshot.Nodes[n.Record.Parent]}, Snapshot));

    /// <summary>
    /// Children are found by scanning every snapshot node for a Parent equal to one of this node's
    /// offsets, so each call is a pass over the whole tree.
    /// </summary>
    public IEnumerable<ICallTreeNode<IMeasureNode>> GetChildren() =>
      Snapshot.Nodes.Where(c => myNodes.Any(n => c.Record.Parent == (int) n.Offset.Offset)).Select(c => SnapshotTreeNode.CreateNode(new[] {c}, Snapshot));

    public List<CallTreeSectionNode> GetStorageNodes() => myNodes;

    private long Time(CallTreeSectionNode node, Dictionary<FunctionId, double> gains)
    {
      if (gains == null || gains.Count == 0) return node.Record.TimeMicroseconds;
      var children = Snapshot.Nodes.Where(c => c.Record.Parent == (int) node.Offset.Offset).ToList();
      var own = node.Record.TimeMicroseconds - children.Sum(c => c.Record.TimeMicroseconds);
      // Example: a node of 100 µs with one childless 30 µs child and gain 0.5 keeps (100 − 30) ×
      // 0.5 = 35 of its own time, plus the child's 30 at gain 1, giving 65.
      return (long) (own * (gains.TryGetValue(node.FunctionId, out var gain) ? gain : 1)) + children.Sum(c => Time(c, gains));
    }
  }

  public sealed class SnapshotTreeNode : PerformanceTreeNodeBase
  {
    private SnapshotTreeNode(IEnumerable<CallTreeSectionNode> nodes, PerformanceSnapshot snapshot) : base(nodes, snapshot)
    {
    }

    public static SnapshotTreeNode CreateNode(IEnumerable<CallTreeSectionNode> nodes, PerformanceSnapshot snapshot) => new SnapshotTreeNode(nodes, snapshot);
  }
}
