/*
 * Empty action whose Id equals its class name, which the application trait returns as the main
 * menu ID.
 */
using JetBrains.Application.UI.ActionSystem.ActionsRevised.Menu;

namespace JetBrains.TimelineViewer.Avalonia.Environment.Actions
{
  public class TimelineAvaloniaEnvironmentMainMenuAction : IAction
  {
    public const string Id = nameof(TimelineAvaloniaEnvironmentMainMenuAction);
  }
}
