using System.Linq;
using JetBrains.Application.DataContext;
using JetBrains.Application.UI.Actions;
using JetBrains.Application.UI.ActionsRevised.Menu;
using JetBrains.dotTrace.SnapShotViews.Performance.Actions.ClipboardActions;
using JetBrains.Util;

namespace JetBrains.dotTrace.SnapShotViews.Performance.Actions
{
  /// <summary>
  /// The storage details of the selected call: the offset and parent offset of each stored node.
  /// </summary>
  [Action("Debug Info")]
  public class DebugInfoActionHandler : IExecutableAction
  {
    public bool Update(IDataContext context, ActionPresentation presentation, DelegateUpdate nextUpdate) =>
      CopySignatureToClipboardActionHandler.FocusedCall(context) != null;

    public void Execute(IDataContext context, DelegateExecute nextExecute) =>
      MessageBox.ShowInfo(string.Join("\n", CopySignatureToClipboardActionHandler.FocusedCall(context).GetStorageNodes()
        .Select(n => $"{n.Offset} (parent {n.LeftOffset}): {n.Record.Name}")), "Debug Info");
  }
}
