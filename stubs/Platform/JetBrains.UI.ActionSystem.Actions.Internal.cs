// Stand-in for the maker's internal diagnostics action: the focus monitor.
using JetBrains.Application.DataContext;
using JetBrains.Application.UI.Actions;
using JetBrains.Application.UI.ActionsRevised.Menu;

namespace JetBrains.UI.ActionSystem.Actions.Internal
{
  /// <summary>
  /// No focus monitor runs here.
  /// </summary>
  [Action("Focus Monitor")]
  public sealed class FocusMonitorAction : IExecutableAction
  {
    public bool Update(IDataContext context, ActionPresentation presentation, DelegateUpdate nextUpdate) => false;

    public void Execute(IDataContext context, DelegateExecute nextExecute)
    {
    }
  }
}
