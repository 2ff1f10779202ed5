using JetBrains.Application.UI.ActionsRevised.Menu;
using JetBrains.Application.UI.ActionSystem.ActionsRevised.Menu;

namespace JetBrains.dotTrace.SnapShotViews.Performance.Actions
{
  /// <summary>
  /// Treats the selected call's assembly as a system module.
  /// </summary>
  [Action("Mark Assembly as &System")]
  public class MarkAssemblyAsSystemActionHandler : IAction
  {
  }
}
