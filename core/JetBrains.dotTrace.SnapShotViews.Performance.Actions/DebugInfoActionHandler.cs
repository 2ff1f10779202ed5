using JetBrains.Application.UI.ActionsRevised.Menu;
using JetBrains.Application.UI.ActionSystem.ActionsRevised.Menu;

namespace JetBrains.dotTrace.SnapShotViews.Performance.Actions
{
  /// <summary>
  /// The storage details of the selected call.
  /// </summary>
  [Action("Debug Info")]
  public class DebugInfoActionHandler : IAction
  {
  }
}
