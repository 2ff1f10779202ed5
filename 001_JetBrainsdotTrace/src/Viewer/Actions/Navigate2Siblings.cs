/*
 * Three tree-navigation actions built on NavigateGroup, each tied to a walker through the data
 * constant passed to the base constructor. Next and Previous Sibling use the sibling walker. They
 * override Update so that the action is enabled only when the walker would return a node from the
 * current focus. Subtree Root uses the subtree-root walker and keeps the base Update. Every
 * Execute hands off to ExecuteNext or ExecutePrev, which set the view's focused node.
 */
using JetBrains.Application.DataContext;
using JetBrains.Application.UI.ActionSystem.ActionsRevised.Menu;
using JetBrains.Application.UI.ActionsRevised.Menu; 
using JetBrains.DotTrace.Features.TestRunner;
using JetBrains.dotTrace.Snapshot.Performance.Data;
using JetBrains.dotTrace.SnapShotViews.Model;
using JetBrains.dotTrace.SnapShotViews.Performance;
using JetBrains.dotTrace.TreeModelApi;
using Text = JetBrains.UI.Shortcuts.Resources.Text;
using JetBrains.Application.UI.Actions;
using JetBrains.Application.Threading;
using JetBrains.Application.UI.Resources;

namespace JetBrains.dotTrace.Viewer.Actions
{
  [Action("Next Sibling", Id = 5570,
      IdeaShortcuts = new[] { "Control+Down" }, VsShortcuts = new[] { "Control+Down" })]
  public class Navigate2NextSiblingActionHandler : NavigateGroup, IExecutableAction
  {
    public Navigate2NextSiblingActionHandler() : base(DataConstants.SiblingWalker)
    {
    }

    public void Execute(IDataContext context, DelegateExecute nextExecute) => ExecuteNext(context, nextExecute);

    // This check is looser than the base CheckCondition: it does not require the system-modules
    // component or a non-PlainView view. It needs only a focused node and a non-null result from
    // the walker; a missing walker makes walker?. yield null, so the result is false.
    public override bool Update(IDataContext context, ActionPresentation presentation, DelegateUpdate nextUpdate)
    {
      var walker = GetWalker(context);
      var view = context.GetData(PerformanceDataConstants.SnapshotView);
      if (view?.FocusedNode == null)
        return false;

      return walker?.GetNextNode(view.FocusedNode) != null;
    }
  }

  [Action("Previous Sibling", Id = 9464,
      IdeaShortcuts = new[] { "Control+Up" }, VsShortcuts = new[] { "Control+Up" })]
  public class Navigate2PrevSiblingActionHandler : NavigateGroup, IExecutableAction
  {
    public Navigate2PrevSiblingActionHandler()
      : base(DataConstants.SiblingWalker)
    {
    }

    public void Execute(IDataContext context, DelegateExecute nextExecute) => ExecutePrev(context, nextExecute);

    public override bool Update(IDataContext context, ActionPresentation presentation,
        DelegateUpdate nextUpdate)
    {
      var walker = GetWalker(context);
      var view = context.GetData(PerformanceDataConstants.SnapshotView);
      if (view?.FocusedNode == null)
        return false;

      return walker?.GetPreviousNode(view.FocusedNode) != null;
    }
  }

  [Action("Subtree Root", IdeaShortcuts = new[] { "Control+Home" }, VsShortcuts = new[] { "Control+Home" }, Id = 5014)]
  public class Navigate2SubtreeRootActionHandler : NavigateGroup, IExecutableAction
  {
    // Subtree Root moves via GetNextNode of SubtreeRootWalker. Its enabled state comes from the
    // base CheckCondition, not from whether the walker actually has a node to return.
    public Navigate2SubtreeRootActionHandler() : base(DataConstants.SubtreeRootWalker)
    {
    }

    public void Execute(IDataContext context, DelegateExecute nextExecute) => ExecuteNext(context, nextExecute);
  }
}
