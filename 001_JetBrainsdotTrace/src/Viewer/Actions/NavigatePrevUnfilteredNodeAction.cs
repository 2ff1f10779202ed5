/*
 * Previous My Code Call, bound to Control+Left. It steps the focus back through the
 * UnfilteredNodeWalker via ExecutePrev. Update enables the action only when the base conditions
 * hold and the walker has a node before the focused one.
 */
using JetBrains.Application.DataContext;
using JetBrains.Application.UI.ActionsRevised.Menu;
using JetBrains.Application.UI.ActionSystem.ActionsRevised.Menu; 
using JetBrains.DotTrace.Features.TestRunner;
using JetBrains.dotTrace.SnapShotViews.Model;
using JetBrains.dotTrace.SnapShotViews.Performance;
using JetBrains.dotTrace.TreeModelApi;
using Text = JetBrains.UI.Shortcuts.Resources.Text;
using JetBrains.Application.UI.Actions;
using JetBrains.Application.Threading;
using JetBrains.Application.UI.Resources;

namespace JetBrains.dotTrace.Viewer.Actions
{
  [Action("&Previous My Code Call", Id = 4098,
      IdeaShortcuts = new[] { "Control+Left" }, VsShortcuts = new[] { "Control+Left" })]
  public class NavigatePrevUnfilteredNodeAction : NavigateGroup, IExecutableAction
  {
    public NavigatePrevUnfilteredNodeAction()
      : base(DataConstants.UnfilteredNodeWalker)
    {
    }

    public override bool Update(IDataContext context, ActionPresentation presentation,
        DelegateUpdate nextUpdate)
    {
      var view = context.GetData(PerformanceDataConstants.SnapshotView);
      var walker = GetWalker(context);

      // The order matters: CheckCondition has already verified view, focused node and walker as
      // non-null. Only then is GetPreviousNode called; && stops evaluation on the first false.
      return CheckCondition(context) && walker.GetPreviousNode(view.FocusedNode) != null;
    }

    public void Execute(IDataContext context, DelegateExecute nextExecute) => ExecutePrev(context, nextExecute);
  }
}
