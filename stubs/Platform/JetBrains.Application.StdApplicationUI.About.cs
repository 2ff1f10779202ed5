// Stand-in for the maker's About box.
using JetBrains.Application.DataContext;
using JetBrains.Application.UI.Actions;
using JetBrains.Application.UI.ActionsRevised.Menu;

namespace JetBrains.Application.StdApplicationUI.About
{
  /// <summary>
  /// Shows the product name.
  /// </summary>
  [Action("&About")]
  public sealed class AboutBoxAction : IExecutableAction
  {
    public bool Update(IDataContext context, ActionPresentation presentation, DelegateUpdate nextUpdate) => true;

    public void Execute(IDataContext context, DelegateExecute nextExecute) =>
      JetBrains.Util.MessageBox.ShowInfo(context.GetComponent<JetBrains.Application.BuildScript.Application.IWindowBranding>().ProductDisplayName);
  }
}
