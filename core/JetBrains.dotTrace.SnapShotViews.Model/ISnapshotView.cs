using JetBrains.dotTrace.SnapShotApi.Nodes;
using JetBrains.dotTrace.SnapShotViews.Performance.Find;
using JetBrains.dotTrace.TreeModelApi;

namespace JetBrains.dotTrace.SnapShotViews.Model
{
  /// <summary>
  /// A view of a snapshot's calls and the node that has the focus.
  /// </summary>
  public interface ISnapshotView
  {
    IAbstractTreeNode FocusedNode { get; set; }
    ICallTreeNode<IMeasureNode> Root { get; }
    CalleeViewTreeNodeFinderWithThreshold FindProvider { get; }
    ISnapshotViewNavigator Navigator { get; }
  }

  public interface ISnapshotViewNavigator
  {
    /// <summary>
    /// Focuses the first path the finder found.
    /// </summary>
    void Navigate(CalleeViewTreeNodeFinderWithThreshold finder);
  }
}
