// Stand-in for the maker's options dialog action.
using JetBrains.Application.DataContext;
using JetBrains.Application.UI.Actions;
using JetBrains.Application.UI.ActionsRevised.Menu;

namespace JetBrains.Application.UI.Options.Actions
{
  /// <summary>
  /// No options dialog here.
  /// </summary>
  [Action("&Options...")]
  public sealed class ShowOptionsAction : IExecutableAction
  {
    public bool Update(IDataContext context, ActionPresentation presentation, DelegateUpdate nextUpdate) => false;

    public void Execute(IDataContext context, DelegateExecute nextExecute)
    {
    }
  }
}
