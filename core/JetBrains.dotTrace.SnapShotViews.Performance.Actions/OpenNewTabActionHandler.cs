/*
 * Opens a new callee-tree tab for the focused call. The tab root comes from the snapshot's
 * ITabRootBuilder, which receives the handler's merged flag. The new tab is added to the
 * PerformanceTabTracker, which selects and focuses it.
 */
using JetBrains.Application.DataContext;
using JetBrains.Application.UI.Actions;
using JetBrains.Application.UI.ActionsRevised.Menu;
using JetBrains.dotTrace.SnapShotApi.Nodes;
using JetBrains.dotTrace.SnapShotViews.Model;
using DataConstants = JetBrains.dotTrace.SnapShotApi.Performance.DataConstants;
using JetBrains.dotTrace.SnapShotViews.Performance.PerformanceTab;
using JetBrains.dotTrace.ViewingServices.Persistence;

namespace JetBrains.dotTrace.SnapShotViews.Performance.Actions
{
  /// <summary>
  /// Shows the selected call's subtree in a new tab.
  /// </summary>
  [Action("Open in New Tab")]
  public class OpenNewTabActionHandler : IExecutableAction
  {
    /// <summary>
    /// Fixed per handler type: false here, and true in the merged subclass through the protected
    /// constructor.
    /// </summary>
    private readonly bool myMerged;

    public OpenNewTabActionHandler() : this(false) { }

    protected OpenNewTabActionHandler(bool merged) { myMerged = merged; }

    /// <summary>
    /// Requires a snapshot and a focused row whose data is a call tree node; Execute reads both
    /// without checking them again.
    /// </summary>
    public bool Update(IDataContext context, ActionPresentation presentation, DelegateUpdate nextUpdate) =>
      context.GetData(DataConstants.Snapshot) != null && context.GetData(PerformanceDataConstants.SnapshotView)?.FocusedNode?.Data is ICallTreeNode<IMeasureNode>;

    public void Execute(IDataContext context, DelegateExecute nextExecute)
    {
      var snapshot = context.GetData(DataConstants.Snapshot);
      var view = context.GetData(PerformanceDataConstants.SnapshotView);
      var node = (ICallTreeNode<IMeasureNode>) view.FocusedNode.Data;
      var builder = snapshot.ComponentContainer.GetComponent<ITabRootBuilder>();
      // The builder may refuse a node (TabRootBuilder accepts only PerformanceTreeNodeBase); in
      // that case no tab opens.
      if (!builder.CanCreateCallTreeNodeTabRoot(node)) return;
      // The two true arguments select the new tab and give it focus.
      snapshot.ComponentContainer.GetComponent<PerformanceTabTracker>()
        .CreateTab(builder.CreateCallTreeNodeTabRoot(node, view.Root, view, myMerged), ViewType.CalleeTree, true, true);
    }
  }
}
