namespace JetBrains.Common.SystemModules.View.UI
{
  /// <summary>
  /// Icon ids of the system module folding pages.
  /// </summary>
  public static class SystemModuleFoldingThemedIcons
  {
    public sealed class SystemModuleFolding
    {
    }
  }
}
