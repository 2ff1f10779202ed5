using System.Text;
using System.Windows.Forms;
using JetBrains.Application.DataContext;
using JetBrains.Application.UI.Actions;
using JetBrains.Application.UI.ActionsRevised.Menu;
using JetBrains.dotTrace.SnapShotApi.Nodes;

namespace JetBrains.dotTrace.SnapShotViews.Performance.Actions.ClipboardActions
{
  /// <summary>
  /// Copies the focused call and its callees, one a line, indented by depth, with time and calls.
  /// </summary>
  [Action("Copy &Subtree to Clipboard")]
  public class CopySubtreeToClipboardActionHandler : IExecutableAction
  {
    public bool Update(IDataContext context, ActionPresentation presentation, DelegateUpdate nextUpdate) =>
      CopySignatureToClipboardActionHandler.FocusedCall(context) != null;

    public void Execute(IDataContext context, DelegateExecute nextExecute)
    {
      var text = new StringBuilder();
      Append(text, CopySignatureToClipboardActionHandler.FocusedCall(context), 0);
      Clipboard.SetText(text.ToString());
    }

    private static void Append(StringBuilder text, PerformanceTreeNodeBase node, int depth)
    {
      text.Append(' ', depth * 2).AppendLine($"{node.Signature.FullName} - {node.TimeMicroseconds / 1000.0:0.###} ms, {node.Calls} calls");
      foreach (PerformanceTreeNodeBase child in node.GetChildren())
        Append(text, child, depth + 1);
    }
  }
}
