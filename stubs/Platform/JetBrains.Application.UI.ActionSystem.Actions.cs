// Stand-in for the maker's action that shows the log.
using JetBrains.Application.DataContext;
using JetBrains.Application.UI.Actions;
using JetBrains.Application.UI.ActionsRevised.Menu;

namespace JetBrains.Application.UI.ActionSystem.Actions
{
  /// <summary>
  /// The log goes to the standard error stream; there is no log file to show.
  /// </summary>
  [Action("Show &Log")]
  public sealed class ShowLogAction : IExecutableAction
  {
    public bool Update(IDataContext context, ActionPresentation presentation, DelegateUpdate nextUpdate) => false;

    public void Execute(IDataContext context, DelegateExecute nextExecute)
    {
    }
  }
}
