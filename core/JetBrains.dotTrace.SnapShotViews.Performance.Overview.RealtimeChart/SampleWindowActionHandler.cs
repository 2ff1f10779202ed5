using JetBrains.Application.UI.ActionsRevised.Menu;
using JetBrains.Application.UI.ActionSystem.ActionsRevised.Menu;

namespace JetBrains.dotTrace.SnapShotViews.Performance.Overview.RealtimeChart
{
  /// <summary>
  /// The window of the samples over time.
  /// </summary>
  [Action("Sample Window")]
  public class SampleWindowActionHandler : IAction
  {
  }
}
