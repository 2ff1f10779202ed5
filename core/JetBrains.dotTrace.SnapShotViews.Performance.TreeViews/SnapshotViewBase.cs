using JetBrains.dotTrace.SnapShotApi.Nodes;
using JetBrains.dotTrace.SnapShotViews.Model;
using JetBrains.dotTrace.SnapShotViews.Performance.Find;
using JetBrains.dotTrace.TreeModelApi;

namespace JetBrains.dotTrace.SnapShotViews.Performance.TreeViews
{
  public abstract class SnapshotViewBase : ISnapshotView
  {
    public IAbstractTreeNode FocusedNode { get; set; }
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
  }
}
