/*
 * Action group that IInsertFirst places at the start of the environment toolbar action. Its
 * constructor takes the timeline toolbar as a dependency.
 */
using JetBrains.Application.UI.ActionSystem.ActionsRevised.Menu;
using JetBrains.Timeline.Standalone.Product.Actions;
using JetBrains.TimelineViewer.Avalonia.Environment.Actions;

namespace JetBrains.TimelineViewer.Avalonia.Product.Actions
{
  [ActionGroup(default(ActionGroupInsertStyles))]
  public class TimelineAvaloniaProductToolbarAction : IAction, IInsertFirst<TimelineAvaloniaEnvironmentToolbarAction>
  {
    public TimelineAvaloniaProductToolbarAction(TimelineToolbar toolbar)
    {
    }
  }
}
