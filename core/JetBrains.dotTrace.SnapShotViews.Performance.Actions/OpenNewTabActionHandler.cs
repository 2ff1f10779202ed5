using JetBrains.Application.UI.ActionsRevised.Menu;
using JetBrains.Application.UI.ActionSystem.ActionsRevised.Menu;

namespace JetBrains.dotTrace.SnapShotViews.Performance.Actions
{
  /// <summary>
  /// Shows the selected call's subtree in a new tab.
  /// </summary>
  [Action("Open in New Tab")]
  public class OpenNewTabActionHandler : IAction
  {
  }
}
