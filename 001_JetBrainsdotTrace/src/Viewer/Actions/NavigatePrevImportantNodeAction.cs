/*
 * Previous Important Call, bound to Control+Shift+Left. It moves the focus to the node that the
 * InterestedNodeWalker places before the current one, through ExecutePrev. Update is tightened
 * beyond the base: it also requires that such a previous node exists.
 */
using JetBrains.Application.DataContext;
using JetBrains.Application.UI.ActionsRevised.Menu;
using JetBrains.Application.UI.ActionSystem.ActionsRevised.Menu; 
using JetBrains.dotTrace.SnapShotViews.Model;
using JetBrains.dotTrace.SnapShotViews.Performance;
using JetBrains.dotTrace.TreeModelApi;
using Text = JetBrains.UI.Shortcuts.Resources.Text;
using JetBrains.Application.UI.Actions;
using JetBrains.Application.Threading;
using JetBrains.Application.UI.Resources;
using JetBrains.DotTrace.Features.TestRunner;

namespace JetBrains.dotTrace.Viewer.Actions
{
  [Action("Previous I&mportant Call", Id = 1460,
      IdeaShortcuts = new[] { "Control+Shift+Left" }, VsShortcuts = new[] { "Control+Shift+Left" })]
  public class NavigatePrevImportantNodeAction : NavigateGroup, IExecutableAction
  {
    public NavigatePrevImportantNodeAction()
      : base(DataConstants.InterestedNodeWalker)
    {
    }

    public override bool Update(IDataContext context, ActionPresentation presentation,
        DelegateUpdate nextUpdate)
    {
      var view = context.GetData(PerformanceDataConstants.SnapshotView);
      var walker = GetWalker(context);

      // CheckCondition must come first. The && short-circuit guarantees that view, its focused
      // node and walker are non-null before GetPreviousNode is called; swapping the operands could
      // dereference null.
      return CheckCondition(context) && walker.GetPreviousNode(view.FocusedNode) != null;
    }

    public void Execute(IDataContext context, DelegateExecute nextExecute)
    {
      ExecutePrev(context, nextExecute);
    }
  }
}
