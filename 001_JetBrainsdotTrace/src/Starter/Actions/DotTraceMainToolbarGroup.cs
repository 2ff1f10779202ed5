/*
 * Empty actions whose class names equal the menu and toolbar IDs returned by
 * DotTraceApplicationTrait.
 */
using JetBrains.Application.UI.ActionSystem.ActionsRevised.Menu;

namespace JetBrains.dotTrace.Starter.Actions
{
  public class DotTraceMainMenuGroup : IAction
  {
  }

  public class DotTraceMainToolbarGroup : IAction
  {
  }
}
