/*
 * Copies the full name of the focused call's function to the clipboard; the action is offered only
 * while the focused view row holds a performance call node.
 */
using System.Windows.Forms;
using JetBrains.Application.DataContext;
using JetBrains.Application.UI.Actions;
using JetBrains.Application.UI.ActionsRevised.Menu;
using JetBrains.dotTrace.SnapShotApi.Nodes;

namespace JetBrains.dotTrace.SnapShotViews.Performance.Actions.ClipboardActions
{
  /// <summary>
  /// Copies the full name of the focused call's function.
  /// </summary>
  [Action("&Copy Function Name")]
  public class CopySignatureToClipboardActionHandler : IExecutableAction
  {
    public bool Update(IDataContext context, ActionPresentation presentation, DelegateUpdate nextUpdate) => FocusedCall(context) != null;

    public void Execute(IDataContext context, DelegateExecute nextExecute) => Clipboard.SetText(Text(FocusedCall(context)));

    /// <summary>
    /// Subclasses override this to copy other text about the same call.
    /// </summary>
    protected virtual string Text(PerformanceTreeNodeBase call) => call.Signature.FullName;

    /// <summary>
    /// Null when there is no focused view, no focused row, or the row's data is not a
    /// PerformanceTreeNodeBase; the other call actions use this same lookup.
    /// </summary>
    public static PerformanceTreeNodeBase FocusedCall(IDataContext context) =>
      context.GetData(PerformanceDataConstants.SnapshotView)?.FocusedNode?.Data as PerformanceTreeNodeBase;
  }
}
