namespace JetBrains.Common.UI.Shell
{
  /// <summary>
  /// The viewer's help topics.
  /// </summary>
  public static class HelpIdEx
  {
    public const string DotTraceHelp = "Performance_Viewer";
    public const string DotTraceHelpKeyMap = "Performance_Viewer_Keyboard_Shortcuts";
  }
}
