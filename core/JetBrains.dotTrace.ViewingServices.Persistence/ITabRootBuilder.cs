using JetBrains.dotTrace.SnapShotApi.Nodes;
using JetBrains.dotTrace.SnapShotViews.Model;
using JetBrains.dotTrace.SnapShotViews.Performance.TabRoots;

namespace JetBrains.dotTrace.ViewingServices.Persistence
{
  /// <summary>
  /// Makes what a tab shows.
  /// </summary>
  public interface ITabRootBuilder
  {
    /// <summary>
    /// Null with the reason when the two cannot be compared.
    /// </summary>
    ITabRoot BuildDiffTabRoot(ITabRoot first, ITabRoot second, out string errorMessage);

    ITabRoot BuildThreadTabRoot(uint threadId);

    bool CanCreateCallTreeNodeTabRoot(ICallTreeNode<IMeasureNode> node);

    ITabRoot CreateCallTreeNodeTabRoot(ICallTreeNode<IMeasureNode> node, ICallTreeNode<IMeasureNode> root, ISnapshotView view, bool merged);
  }
}
