using JetBrains.Application.UI.ActionsRevised.Menu;
using JetBrains.Application.UI.ActionSystem.ActionsRevised.Menu;

namespace JetBrains.dotTrace.SnapShotViews.Performance.AdjustTime
{
  /// <summary>
  /// Changes the time of the selected call or its function.
  /// </summary>
  [Action("&Adjust Time")]
  public class AdjustTimeGroupActionHandler : IAction
  {
  }
}
