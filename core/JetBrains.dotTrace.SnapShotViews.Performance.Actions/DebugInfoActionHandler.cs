using System.Linq;
using JetBrains.Application.UI.ActionsRevised.Menu;
using JetBrains.dotTrace.SnapShotApi.Nodes;

namespace JetBrains.dotTrace.SnapShotViews.Performance.Actions
{
  /// <summary>
  /// The storage details of the selected call: the offset and parent offset of each stored node.
  /// </summary>
  [Action("Debug Info")]
  public class DebugInfoActionHandler : QuickInfoActionHandler
  {
    protected override string Caption => "Debug Info";

    protected override string Text(PerformanceTreeNodeBase call) =>
      string.Join("\n", call.GetStorageNodes().Select(n => $"{n.Offset} (parent {n.LeftOffset}): {n.Record.Name}"));
  }
}
