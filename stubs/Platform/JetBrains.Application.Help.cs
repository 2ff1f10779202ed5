// Stand-in for the maker's help keywords: the topic names that options pages pass to the help system.
namespace JetBrains.Application.Help
{
  public static class HelpId
  {
    public const string OptionsDlg_CallTreeFolding = "OptionsDlg_CallTreeFolding";
  }
}
