using System.Collections.Generic;
using System.Linq;
using JetBrains.dotTrace.SnapShotApi.Nodes;
using JetBrains.dotTrace.SnapShotViews.Model;
using JetBrains.dotTrace.SnapShotViews.Performance.Find;
using JetBrains.dotTrace.TreeModelApi;

namespace JetBrains.dotTrace.SnapShotViews.Performance.TreeViews
{
  public abstract class SnapshotViewBase : ISnapshotView
  {
    public virtual IAbstractTreeNode FocusedNode { get; set; }
    public abstract ICallTreeNode<IMeasureNode> Root { get; }
    public virtual CalleeViewTreeNodeFinderWithThreshold FindProvider => null;
    public virtual ISnapshotViewNavigator Navigator => null;
    public virtual object TreeStructureProvider => null;
  }

  /// <summary>
  /// A view that shows calls as a tree.
  /// </summary>
  public abstract class CallTreeViewBase : SnapshotViewBase
  {
    /// <summary>
    /// The callees a call tree shows under a call, the longest first; with the 0% filter on, those
    /// that took no time are left out.
    /// </summary>
    public static IEnumerable<ICallTreeNode<IMeasureNode>> VisibleChildren(ICallTreeNode<IMeasureNode> node, bool filterZeroPercent) =>
      node.GetChildren().Where(c => !filterZeroPercent || c.Measure.TimeMicroseconds > 0).OrderByDescending(c => c.Measure.TimeMicroseconds);

    /// <summary>
    /// An important call spends in itself (not in its callees) at least a tenth of the total time.
    /// </summary>
    public static bool IsImportant(ICallTreeNode<IMeasureNode> node, long totalMicroseconds) =>
      (node.Measure.TimeMicroseconds - node.GetChildren().Sum(c => c.Measure.TimeMicroseconds)) * 10 >= totalMicroseconds && totalMicroseconds > 0;

    /// <summary>
    /// Folds the call's row into its parent's: its callees show in its place.
    /// </summary>
    public abstract void Fold(ICallTreeNode<IMeasureNode> call);
  }
}
