/*
 * Folds the focused call into its parent, offered only when the focused view is a call tree and a
 * call is focused.
 */
using JetBrains.Application.DataContext;
using JetBrains.Application.UI.Actions;
using JetBrains.Application.UI.ActionsRevised.Menu;
using JetBrains.dotTrace.SnapShotViews.Model;
using JetBrains.dotTrace.SnapShotViews.Performance.Actions.ClipboardActions;
using JetBrains.dotTrace.SnapShotViews.Performance.TreeViews;

namespace JetBrains.dotTrace.SnapShotViews.Performance.Actions.Folding
{
  /// <summary>
  /// Folds the selected call into its parent.
  /// </summary>
  [Action("&Fold Selection")]
  public class FoldSelectionActionHandler : IExecutableAction
  {
    /// <summary>
    /// Both checks matter: Execute casts the view to CallTreeViewBase and passes the focused call
    /// on without testing either again.
    /// </summary>
    public bool Update(IDataContext context, ActionPresentation presentation, DelegateUpdate nextUpdate) =>
      context.GetData(PerformanceDataConstants.SnapshotView) is CallTreeViewBase && CopySignatureToClipboardActionHandler.FocusedCall(context) != null;

    /// <summary>
    /// Depends on Update having returned true for the same context.
    /// </summary>
    public void Execute(IDataContext context, DelegateExecute nextExecute) =>
      ((CallTreeViewBase) context.GetData(PerformanceDataConstants.SnapshotView)).Fold(CopySignatureToClipboardActionHandler.FocusedCall(context));
  }
}
