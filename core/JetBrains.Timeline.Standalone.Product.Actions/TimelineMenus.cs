using JetBrains.Application.UI.ActionSystem.ActionsRevised.Menu;

namespace JetBrains.Timeline.Standalone.Product.Actions
{
  /// <summary>
  /// The viewer's own part of the main menu.
  /// </summary>
  [ActionGroup("Snapshot", ActionGroupInsertStyles.Submenu)]
  public class TimelineMainMenu : IAction
  {
  }

  /// <summary>
  /// The viewer's own part of the toolbar.
  /// </summary>
  [ActionGroup(ActionGroupInsertStyles.None)]
  public class TimelineToolbar : IAction
  {
  }
}
