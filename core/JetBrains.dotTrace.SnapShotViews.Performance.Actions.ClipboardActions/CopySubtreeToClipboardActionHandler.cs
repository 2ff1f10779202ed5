using System.Text;
using JetBrains.Application.UI.ActionsRevised.Menu;
using JetBrains.dotTrace.SnapShotApi.Nodes;

namespace JetBrains.dotTrace.SnapShotViews.Performance.Actions.ClipboardActions
{
  /// <summary>
  /// Copies the focused call and its callees, one a line, indented by depth, with time and calls.
  /// </summary>
  [Action("Copy &Subtree to Clipboard")]
  public class CopySubtreeToClipboardActionHandler : CopySignatureToClipboardActionHandler
  {
    protected override string Text(PerformanceTreeNodeBase call)
    {
      var text = new StringBuilder();
      Append(text, call, 0);
      return text.ToString();
    }

    private static void Append(StringBuilder text, PerformanceTreeNodeBase node, int depth)
    {
      text.Append(' ', depth * 2).AppendLine($"{node.Signature.FullName} - {node.TimeMicroseconds / 1000.0:0.###} ms, {node.Calls} calls");
      foreach (PerformanceTreeNodeBase child in node.GetChildren())
        Append(text, child, depth + 1);
    }
  }
}
