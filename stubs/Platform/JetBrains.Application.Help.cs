// Stand-in for the maker's help keywords: the topic names that options pages pass to the help system.
namespace JetBrains.Application.Help
{
  public static class HelpId
  {
    public const string OptionsDlg_CallTreeFolding = "OptionsDlg_CallTreeFolding";
  }

  /// <summary>
  /// The help server is outside this machine: the action names the topic it would open.
  /// </summary>
  public abstract class HelpAction : JetBrains.Application.UI.ActionsRevised.Menu.IExecutableAction
  {
    protected HelpAction(string helpId) { HelpId = helpId; }

    public string HelpId { get; }

    public bool Update(JetBrains.Application.DataContext.IDataContext context, JetBrains.Application.UI.Actions.ActionPresentation presentation,
      JetBrains.Application.UI.Actions.DelegateUpdate nextUpdate) => true;

    public void Execute(JetBrains.Application.DataContext.IDataContext context, JetBrains.Application.UI.Actions.DelegateExecute nextExecute) =>
      JetBrains.Util.MessageBox.ShowInfo("Help topic: " + HelpId);
  }
}
