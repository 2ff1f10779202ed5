/*
 * Shows a message box with the focused call's function name, time and call count, offered only
 * when a call is focused.
 */
using JetBrains.Application.DataContext;
using JetBrains.Application.UI.Actions;
using JetBrains.Application.UI.ActionsRevised.Menu;
using JetBrains.dotTrace.SnapShotApi.Nodes;
using JetBrains.dotTrace.SnapShotViews.Performance.Actions.ClipboardActions;
using JetBrains.Util;

namespace JetBrains.dotTrace.SnapShotViews.Performance.Actions
{
  /// <summary>
  /// The properties of the selected call.
  /// </summary>
  [Action("&Properties")]
  public class QuickInfoActionHandler : IExecutableAction
  {
    public bool Update(IDataContext context, ActionPresentation presentation, DelegateUpdate nextUpdate) =>
      CopySignatureToClipboardActionHandler.FocusedCall(context) != null;

    public void Execute(IDataContext context, DelegateExecute nextExecute) =>
      MessageBox.ShowInfo(Text(CopySignatureToClipboardActionHandler.FocusedCall(context)), Caption);

    /// <summary>
    /// Caption and Text are overridden together by DebugInfoActionHandler, which shows storage
    /// details in the same box.
    /// </summary>
    protected virtual string Caption => "Properties";

    /// <summary>
    /// Time is stored in microseconds and shown in milliseconds with up to three decimals: 1234567
    /// gives 1234.567 ms, and 1500 gives 1.5 ms.
    /// </summary>
    protected virtual string Text(PerformanceTreeNodeBase call) => $"{call.Signature.FullName}\nTime: {call.TimeMicroseconds / 1000.0:0.###} ms\nCalls: {call.Calls}";
  }
}
