using JetBrains.Application.UI.ActionsRevised.Menu;
using JetBrains.Application.UI.ActionSystem.ActionsRevised.Menu;

namespace JetBrains.dotTrace.SnapShotViews.Performance.Actions.Search
{
  /// <summary>
  /// Finds the calls of a function by its name.
  /// </summary>
  [Action("&Find Function...")]
  public class FindFunctionByNameActionHandler : IAction
  {
  }
}
