using JetBrains.Application.UI.ActionsRevised.Menu;
using JetBrains.Application.UI.ActionSystem.ActionsRevised.Menu;

namespace JetBrains.dotTrace.SnapShotViews.Performance.Actions.Folding
{
  /// <summary>
  /// Folds the callees in the plain list.
  /// </summary>
  [Action("Fold Callees")]
  public class FoldCalleesInPlainViewActionHandler : IAction
  {
  }
}
