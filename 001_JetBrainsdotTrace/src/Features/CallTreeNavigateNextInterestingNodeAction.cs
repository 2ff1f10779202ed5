using JetBrains.Application.UI.ActionsRevised.Menu;
using JetBrains.dotTrace.Viewer.Actions;

namespace JetBrains.DotTrace.Features.Actions.Common
{
  /// <summary>
  /// Moves to the next call that takes much time: the menu entry of the viewer's
  /// <see cref="NavigateNextImportantNodeAction"/>, which it runs.
  /// </summary>
  [Action("Next I&mportant Call", IdeaShortcuts = new[] { "Control+Shift+Right" }, VsShortcuts = new[] { "Control+Shift+Right" })]
  public class CallTreeNavigateNextInterestingNodeAction : NavigateNextImportantNodeAction
  {
  }
}
