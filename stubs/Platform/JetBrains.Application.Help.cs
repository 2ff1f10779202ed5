// Stand-in for the maker's help keywords: the topic names that options pages pass to the help system.
namespace JetBrains.Application.Help
{
  public static class HelpId
  {
    public const string OptionsDlg_CallTreeFolding = "OptionsDlg_CallTreeFolding";
  }

  /// <summary>
  /// Opens the help topic in the web browser.
  /// </summary>
  public abstract class HelpAction : JetBrains.Application.UI.ActionsRevised.Menu.IExecutableAction
  {
    public const string HelpRoot = "https://www.jetbrains.com/help/profiler/";

    protected HelpAction(string helpId) { HelpId = helpId; }

    public string HelpId { get; }

    public bool Update(JetBrains.Application.DataContext.IDataContext context, JetBrains.Application.UI.Actions.ActionPresentation presentation,
      JetBrains.Application.UI.Actions.DelegateUpdate nextUpdate) => true;

    public void Execute(JetBrains.Application.DataContext.IDataContext context, JetBrains.Application.UI.Actions.DelegateExecute nextExecute) =>
      System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo(HelpRoot + HelpId + ".html") {UseShellExecute = true});
  }
}
