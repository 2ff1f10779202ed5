using JetBrains.Application.UI.ActionsRevised.Menu;
using JetBrains.Application.UI.ActionSystem.ActionsRevised.Menu;

namespace JetBrains.dotTrace.SnapShotViews.Performance.Actions
{
  /// <summary>
  /// Hides the selected call's function from the views.
  /// </summary>
  [Action("Add &Filter for Call")]
  public class AddFilterForNodeActionHandler : IAction
  {
  }
}
