using JetBrains.Application.UI.ActionsRevised.Menu;
using JetBrains.Application.UI.ActionSystem.ActionsRevised.Menu;

namespace JetBrains.dotTrace.SnapShotViews.Performance.Actions
{
  /// <summary>
  /// Shows the public functions under the selection, each a root, in a new tab.
  /// </summary>
  [Action("Open Public Functions in New Tab")]
  public class OpenNewMultirootPublicFunctionsTabActionHandler : IAction
  {
  }
}
