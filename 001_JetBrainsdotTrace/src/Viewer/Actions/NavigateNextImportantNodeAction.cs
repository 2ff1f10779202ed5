/*
 * Moves the focus to the next node chosen by the InterestedNodeWalker through the inherited
 * ExecuteNext. It keeps the base Update, so it is enabled whenever CheckCondition holds, even if
 * the walker has no next node. In that case Execute leaves the focus alone.
 */
using JetBrains.Application.DataContext;
using JetBrains.Application.UI.ActionsRevised.Menu;
using JetBrains.Application.UI.ActionSystem.ActionsRevised.Menu;
using JetBrains.dotTrace.SnapShotViews.Model;
using JetBrains.Application.UI.Actions;
using JetBrains.Application.Threading;
using JetBrains.Application.UI.Resources;
using JetBrains.DotTrace.Features.TestRunner;
using Text = JetBrains.UI.Shortcuts.Resources.Text;

namespace JetBrains.dotTrace.Viewer.Actions
{
  public class NavigateNextImportantNodeAction : NavigateGroup, IExecutableAction
  {
    public NavigateNextImportantNodeAction() : base(DataConstants.InterestedNodeWalker)
    {
    }

    public void Execute(IDataContext context, DelegateExecute nextExecute)
    {
      ExecuteNext(context, nextExecute);
    }
  }
}
