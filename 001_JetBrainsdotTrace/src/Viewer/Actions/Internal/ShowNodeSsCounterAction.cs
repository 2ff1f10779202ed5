/*
 * Shows a message box comparing how often the focused function occurs in the current tab against
 * the whole snapshot. Update requires a focused call tree node that is not a ZeroFoldedNode.
 * Execute counts the function's nodes under the view root and under all snapshot roots. It reports
 * both counts along with the focused node's number of storage nodes. The action is bound to
 * Control+Shift+K in both shortcut schemes.
 */
using System.Collections.Generic;
using JetBrains.Application.DataContext;
using JetBrains.Application.UI.ActionsRevised.Menu;
using JetBrains.Application.UI.ActionSystem.ActionsRevised.Menu;
using JetBrains.Application.UI.Actions;
using JetBrains.DotTrace.DalInterface.Performance.CallTree;
using JetBrains.dotTrace.SnapShotApi.Nodes;
using JetBrains.dotTrace.SnapShotApi.Performance;
using JetBrains.dotTrace.SnapShotViews.Model;
using JetBrains.dotTrace.SnapShotViews.Model.Foldings;
using JetBrains.dotTrace.SnapShotViews.Performance;
using JetBrains.Util;

namespace JetBrains.dotTrace.Viewer.Actions.Internal
{
  [ActionAttribute("Show NodeSS Counter", Id = 6781, IdeaShortcuts = new[] { "Control+Shift+K" }, VsShortcuts = new[] { "Control+Shift+K" }), InternalActionAttribute]
  public class ShowNodeSsCounterAction : IExecutableAction
  {
    public bool Update(IDataContext context, ActionPresentation presentation, DelegateUpdate nextUpdate)
    {
      ISnapshotView snapshotView = context.GetData<ISnapshotView>(PerformanceDataConstants.SnapshotView);
      ICallTreeNode<IMeasureNode> node = snapshotView?.FocusedNode?.Data as ICallTreeNode<IMeasureNode>;
      // Zero-folded nodes are excluded, so the counters run only on ordinary call tree nodes.
      return node != null && !(node is ZeroFoldedNode);
    }

    public void Execute(IDataContext context, DelegateExecute nextExecute)
    {
      PerformanceSnapshot snapshot = context.GetData<PerformanceSnapshot>(SnapShotApi.Performance.DataConstants.Snapshot);
      ISnapshotView snapshotView = context.GetData<ISnapshotView>(PerformanceDataConstants.SnapshotView);
      ICallTreeNode<IMeasureNode> node = snapshotView?.FocusedNode?.Data as ICallTreeNode<IMeasureNode>;
      ICallTreeNode<IMeasureNode> root = snapshotView.Root;
      int nodeCounterInTab = snapshot.CalcNodesUnderTheRoot(root, node.FId(), false);
      int nodeCounterInSs = snapshot.CountNodesUnderAllRoots(node.FId());
      List<CallTreeSectionNode> storageNodes = node.GetStorageNodes();
      string message = "Content: " + storageNodes.Count + "\n" + "Counter: " + nodeCounterInTab + " in Tab";
      // When both counts match, the message ends "in Tab and Ss". With 2 storage nodes, 3 in the
      // tab and 5 in the snapshot, it reads "Content: 2", then a new line, then "Counter: 3 in
      // Tab, 5 in whole Ss".
      if (nodeCounterInSs != nodeCounterInTab)
        message = message + ", " + nodeCounterInSs + " in whole Ss";
      else
        message += " and Ss";
      MessageBox.ShowInfo(message);
    }
  }
}
