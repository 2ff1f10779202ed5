using JetBrains.Application.UI.ActionsRevised.Menu;
using JetBrains.Application.UI.ActionSystem.ActionsRevised.Menu;

namespace JetBrains.dotTrace.SnapShotViews.Performance.Actions.Folding
{
  /// <summary>
  /// Folds the selected call into its parent.
  /// </summary>
  [Action("&Fold Selection")]
  public class FoldSelectionActionHandler : IAction
  {
  }
}
