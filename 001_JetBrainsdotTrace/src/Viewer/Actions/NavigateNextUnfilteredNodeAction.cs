/*
 * Next My Code Call, bound to Control+Right. It moves the focus to the next node returned by the
 * UnfilteredNodeWalker through the inherited ExecuteNext. Enabled state comes from the base
 * CheckCondition. When the walker returns null, the focus stays put.
 */
using JetBrains.Application.DataContext;
using JetBrains.Application.UI.ActionsRevised.Menu;
using JetBrains.Application.UI.ActionSystem.ActionsRevised.Menu; 
using JetBrains.DotTrace.Features.TestRunner;
using JetBrains.dotTrace.SnapShotViews.Model;
using Text = JetBrains.UI.Shortcuts.Resources.Text;
using JetBrains.Application.UI.Actions;
using JetBrains.Application.Threading;
using JetBrains.Application.UI.Resources;

namespace JetBrains.dotTrace.Viewer.Actions
{
  [Action("&Next My Code Call", Id = 167,
      IdeaShortcuts = new[] { "Control+Right" }, VsShortcuts = new[] { "Control+Right" })]
  public class NavigateNextUnfilteredNodeAction : NavigateGroup, IExecutableAction
  {
    public NavigateNextUnfilteredNodeAction() : base(DataConstants.UnfilteredNodeWalker)
    {
    }

    public void Execute(IDataContext context, DelegateExecute nextExecute) => ExecuteNext(context, nextExecute);
  }
}
