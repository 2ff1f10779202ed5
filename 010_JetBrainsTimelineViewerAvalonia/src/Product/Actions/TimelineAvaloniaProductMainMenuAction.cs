/*
 * Action group that IInsertFirst places at the start of the environment main menu action. Its
 * constructor takes the timeline main menu as a dependency.
 */
using JetBrains.Application.UI.ActionSystem.ActionsRevised.Menu;
using JetBrains.Timeline.Standalone.Product.Actions;
using JetBrains.TimelineViewer.Avalonia.Environment.Actions;

namespace JetBrains.TimelineViewer.Avalonia.Product.Actions
{
  [ActionGroup(default(ActionGroupInsertStyles))]
  public class TimelineAvaloniaProductMainMenuAction : IAction, IInsertFirst<TimelineAvaloniaEnvironmentMainMenuAction>
  {
    public TimelineAvaloniaProductMainMenuAction(TimelineMainMenu mainMenu)
    {
    }
  }
}
