// Stand-in for the maker's settings store browser action.
using JetBrains.Application.DataContext;
using JetBrains.Application.UI.Actions;
using JetBrains.Application.UI.ActionsRevised.Menu;

namespace JetBrains.UI.Settings.Browser.Actions
{
  /// <summary>
  /// The settings store has no browser here.
  /// </summary>
  [Action("Settings Store View")]
  public sealed class SettingsStoreViewAction : IExecutableAction
  {
    public bool Update(IDataContext context, ActionPresentation presentation, DelegateUpdate nextUpdate) => false;

    public void Execute(IDataContext context, DelegateExecute nextExecute)
    {
    }
  }
}
