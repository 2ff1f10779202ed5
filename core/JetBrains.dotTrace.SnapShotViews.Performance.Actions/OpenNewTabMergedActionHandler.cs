using JetBrains.Application.UI.ActionsRevised.Menu;

namespace JetBrains.dotTrace.SnapShotViews.Performance.Actions
{
  /// <summary>
  /// Shows every call of the selected function, merged, in a new tab.
  /// </summary>
  [Action("Open Merged in New Tab")]
  public class OpenNewTabMergedActionHandler : OpenNewTabActionHandler
  {
    public OpenNewTabMergedActionHandler() : base(true) { }
  }
}
