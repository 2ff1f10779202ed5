using JetBrains.Application.UI.ActionsRevised.Menu;
using JetBrains.Application.UI.ActionSystem.ActionsRevised.Menu;

namespace JetBrains.dotTrace.ViewingServices.ToolWindows
{
  /// <summary>
  /// The window that describes the snapshot.
  /// </summary>
  [Action("Snapshot &Overview")]
  public class SnapshotOverviewActionHandler : IAction
  {
  }
}
