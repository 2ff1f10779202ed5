using JetBrains.Application.UI.ActionsRevised.Menu;
using JetBrains.Application.UI.ActionSystem.ActionsRevised.Menu;

namespace JetBrains.dotTrace.SnapShotViews.Performance.Actions
{
  /// <summary>
  /// The properties of the selected call.
  /// </summary>
  [Action("&Properties")]
  public class QuickInfoActionHandler : IAction
  {
  }
}
