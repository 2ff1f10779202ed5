/*
 * Shared base for focus-navigation actions. Each derived action passes in the data constant that
 * picks its tree walker. Update enables the action through CheckCondition. ExecuteNext and
 * ExecutePrev read the snapshot view and the walker from the same data context, ask the walker for
 * the node after or before the focused one, and move the focus there. When the walker returns
 * null, the focus stays where it is.
 */
using JetBrains.Application.Components;
using JetBrains.Application.DataContext;
using JetBrains.Application.UI.ActionsRevised.Menu;
using JetBrains.Application.UI.ActionSystem.ActionsRevised.Menu;
using JetBrains.dotTrace.SnapShotApi.Components;
using JetBrains.dotTrace.SnapShotApi.Performance;
using JetBrains.dotTrace.SnapShotApi.Performance.Performance;
using JetBrains.dotTrace.SnapShotViews.Model;
using JetBrains.dotTrace.SnapShotViews.Performance;
using JetBrains.dotTrace.SnapShotViews.Performance.TreeViews.PlainView;
using JetBrains.dotTrace.TreeModelApi;
using JetBrains.Application.UI.Actions;
using JetBrains.Application.Threading;
using JetBrains.Application.UI.Resources;

namespace JetBrains.dotTrace.Viewer.Actions
{
  public class NavigateGroup
  {
    /// <summary>
    /// Assigned only by the constructor; it decides which walker GetWalker pulls from the data
    /// context.
    /// </summary>
    protected DataConstant<ITreeNodeWalker> myWalkerConstant;

    protected NavigateGroup(DataConstant<ITreeNodeWalker> walkerConstant) => myWalkerConstant = walkerConstant;

    protected ITreeNodeWalker GetWalker(IDataContext context)
    {
      return context.GetData(myWalkerConstant);
    }

    /// <summary>
    /// All conditions must hold. The snapshot must carry a SystemModulesSnapshotComponent; a null
    /// snapshot fails here through ?.. The view must be present and not a PlainView, a node must be
    /// focused, and a walker must be available.
    /// </summary>
    protected bool CheckCondition(IDataContext context)
    {
      PerformanceSnapshot snapshot = context.GetData(SnapShotApi.Performance.DataConstants.Snapshot);
      SystemModulesSnapshotComponent systemModules = snapshot?.ComponentContainer.TryGetComponent<SystemModulesSnapshotComponent>();
      ISnapshotView view = context.GetData(PerformanceDataConstants.SnapshotView);
      ITreeNodeWalker walker = GetWalker(context);
      return systemModules != null && view != null && !(view is PlainView) && view.FocusedNode != null && walker != null;
    }

    /// <summary>
    /// Dereferences the view and the walker without null checks, so it depends on Update having
    /// passed first; nextExecute is never invoked.
    /// </summary>
    protected void ExecuteNext(IDataContext context, DelegateExecute nextExecute)
    {
      ISnapshotView view = context.GetData(PerformanceDataConstants.SnapshotView);
      IAbstractTreeNode nextNode = GetWalker(context).GetNextNode(view.FocusedNode);
      // A null result means the walker has no further node, and the focus is left unchanged.
      if (nextNode == null)
        return;
      view.FocusedNode = nextNode;
    }

    protected void ExecutePrev(IDataContext context, DelegateExecute nextExecute)
    {
      ISnapshotView view = context.GetData(PerformanceDataConstants.SnapshotView);
      IAbstractTreeNode previousNode = GetWalker(context).GetPreviousNode(view.FocusedNode);
      if (previousNode == null)
        return;
      view.FocusedNode = previousNode;
    }

    public virtual bool Update(IDataContext context, ActionPresentation presentation, DelegateUpdate nextUpdate)
    {
      return CheckCondition(context);
    }
  }
}
