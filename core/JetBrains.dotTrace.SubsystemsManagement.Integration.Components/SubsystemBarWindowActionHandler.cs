using JetBrains.Application.UI.ActionsRevised.Menu;
using JetBrains.Application.UI.ActionSystem.ActionsRevised.Menu;

namespace JetBrains.dotTrace.SubsystemsManagement.Integration.Components
{
  /// <summary>
  /// The window of the time each subsystem takes.
  /// </summary>
  [Action("Subsystems")]
  public class SubsystemBarWindowActionHandler : IAction
  {
  }
}
