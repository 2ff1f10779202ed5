using JetBrains.Application.UI.ActionsRevised.Menu;
using JetBrains.Application.UI.ActionSystem.ActionsRevised.Menu;

namespace JetBrains.DotTrace.Features.Actions.Common
{
  /// <summary>
  /// Moves to the next call that takes much time.
  /// </summary>
  [Action("Next I&mportant Call")]
  public class CallTreeNavigateNextInterestingNodeAction : IAction
  {
  }
}
