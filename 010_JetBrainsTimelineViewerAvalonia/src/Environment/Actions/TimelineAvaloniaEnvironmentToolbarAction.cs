/*
 * Empty action whose Id equals its class name, which the application trait returns as the toolbar
 * ID.
 */
using JetBrains.Application.UI.ActionSystem.ActionsRevised.Menu;

namespace JetBrains.TimelineViewer.Avalonia.Environment.Actions
{
  public class TimelineAvaloniaEnvironmentToolbarAction : IAction
  {
    public const string Id = nameof(TimelineAvaloniaEnvironmentToolbarAction);
  }
}
