/*
 * Moves through the call tree by recursion, in a direction fixed by the string given to the
 * constructor. Execute reads the node focused in the snapshot view as an
 * ICallTreeNode<IMeasureNode>. For the previous direction it walks that node's ancestors
 * breadth-first. It stops at the first ancestor whose NodeLogic.FId equals the focused call's. Any
 * other direction reads the current snapshot from ISnapshotManager instead.
 */
using System.Collections.Generic;

using JetBrains.Annotations;
using JetBrains.Application;
using JetBrains.Application.DataContext;
using JetBrains.Application.Threading;
using JetBrains.Application.UI.ActionsRevised.Menu;
using JetBrains.Application.UI.ActionSystem.ActionsRevised.Menu;
using JetBrains.Application.UI.Actions;
using JetBrains.Application.UI.Validation;
using JetBrains.dotTrace.SnapshotsManagement;
using JetBrains.dotTrace.SnapShotApi.Nodes;
using JetBrains.dotTrace.SnapShotApi.Performance;
using JetBrains.dotTrace.SnapShotApi.Threads;
using JetBrains.dotTrace.SnapShotViews.Model;
using JetBrains.dotTrace.SnapShotViews.Performance;
using JetBrains.dotTrace.TreeModelApi;
using JetBrains.dotTrace.TreeModelApi.Int;
using JetBrains.dotTrace.ViewingServices;
using JetBrains.DotTrace.Features.ApiForIdea.Sdk.Actions.TreeView.CallStack;
using JetBrains.DotTrace.Features.TestRunner;
using JetBrains.UI.Controls.Dialogs;

using JetBrains.Util;

using System;
using JetBrains.Application.UI.Controls.BetterTextControls;
using JetBrains.Application.UI.Controls.Collections.BindableTreeView.Node;
using JetBrains.DotTrace.DataStructures;
using JetBrains.dotTrace.SnapShotViews.Helpers;

namespace JetBrains.dotTrace.Viewer.Actions
{
  [Action("Compare Snapshots", Id = 0)]
  public class GotoRecursiveInstanceAction : IExecutableAction
  {
    /// <summary>
    /// Parameter values compared against myDirection; any value other than PREV_RECURSION_NODE takes the
    /// "next" branch.
    /// </summary>
    internal const string NEXT_RECURSION_NODE = "GotoNextRecursiveInstance";
    internal const string PREV_RECURSION_NODE = "GotoPrevRecursiveInstance";

    /// <summary>
    /// Set once in the constructor and compared by plain string equality, so only an exact
    /// PREV_RECURSION_NODE match selects the ancestor search.
    /// </summary>
    private readonly string myDirection;

    public GotoRecursiveInstanceAction(string direction) => myDirection = direction;

    public bool Update(
      IDataContext context,
      ActionPresentation presentation,
      DelegateUpdate nextUpdate)
    {
      return false;
    }

    public void Execute(IDataContext context, DelegateExecute nextExecute)
    {
      // Each ?. step and the as-cast yield null for a missing view, a missing focused node, or
      // node data of another type; the ancestor search then does nothing.
      var focusedCall = context.GetData(PerformanceDataConstants.SnapshotView)?.FocusedNode?.Data as ICallTreeNode<IMeasureNode>;
      if (myDirection == PREV_RECURSION_NODE)
      {
        if (focusedCall != null && focusedCall.HasParents)
        {
          // The queue starts with the direct parents, so nearer levels are checked first. Example:
          // focused C has parent B and grandparent A, with FId(A) == FId(C). The queue [B] gives
          // B, which does not match, so A is enqueued; A matches and the loop breaks.
          var queue = new Queue<ICallTreeNode<IMeasureNode>>(focusedCall.GetParents());
          while (queue.Count > 0)
          {
            var parent = queue.Dequeue();
            if (NodeLogic.FId(parent) == NodeLogic.FId(focusedCall))
              break;
            // No visited set is kept, so an ancestor reached through several parents is enqueued
            // once per path.
            if (parent.HasParents)
              foreach (var grandparent in parent.GetParents())
                queue.Enqueue(grandparent);
          }
        }
      }
      else
      {
        var singleSnapshot = context.GetComponent<ISnapshotManager>().CurrentSnapshot.Value;
      }
    }
  }
}
