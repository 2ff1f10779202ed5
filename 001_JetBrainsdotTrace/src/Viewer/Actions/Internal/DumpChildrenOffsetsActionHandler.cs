/*
 * Lists the children of the focused call tree node on the console, ordered by the storage offset
 * of each child's first storage node. Update enables the action only when the focused node's data
 * is a PerformanceTreeNodeBase. Execute prints the node's signature and child count and maps each
 * child by offset. It then prints one line per child with its offset, its left offset and its full
 * signature.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JetBrains.Application.DataContext;
using JetBrains.Application.UI.ActionsRevised.Menu;
using JetBrains.Application.UI.Actions;
using JetBrains.DotTrace.DalInterface.Performance.CallTree;
using JetBrains.dotTrace.SnapShotApi.Nodes;
using JetBrains.dotTrace.SnapShotApi.Performance;
using JetBrains.dotTrace.SnapShotApi.Signatures;
using JetBrains.dotTrace.SnapShotViews.Model;
using JetBrains.dotTrace.SnapShotViews.Performance;
using JetBrains.Util;
using ChildByOffset = System.Collections.Generic.Dictionary<JetBrains.DotTrace.DalInterface.Performance.CallTree.CallTreeSectionOffset, JetBrains.dotTrace.SnapShotApi.Nodes.PerformanceTreeNodeBase>;

namespace JetBrains.dotTrace.Viewer.Actions.Internal
{
  [Application.UI.ActionSystem.ActionsRevised.Menu.InternalActionAttribute]
  [ActionAttribute("Dump Children Offsets", Id = 9725)]
  public class DumpChildrenOffsetsActionHandler : IExecutableAction
  {
    #region IExecutableAction Members

    public bool Update(IDataContext context, ActionPresentation presentation, DelegateUpdate nextUpdate)
    {
      PerformanceTreeNodeBase node = context.GetData<ISnapshotView>(PerformanceDataConstants.SnapshotView)?.FocusedNode?.Data as PerformanceTreeNodeBase;
      return node != null;
    }

    public void Execute(IDataContext context, DelegateExecute nextExecute)
    {
      var node = context.GetData<ISnapshotView>(PerformanceDataConstants.SnapshotView)?.FocusedNode?.Data as PerformanceTreeNodeBase;

      ChildByOffset map = new ChildByOffset();
      var children = node.GetChildren();

      Console.WriteLine("Node " + node.Signature.ToString(FunctionSignature.Options.Full) + " has " + children.Count() + " children");
      // Only the first storage node of each child is used as the key. Two children that share that
      // offset would make Dictionary.Add throw.
      CollectionUtil.ForEach(children, child => map.Add(child.GetStorageNodes().First().Offset, child as PerformanceTreeNodeBase));

      var keys = map.Keys;
      // The keys are passed through TopoSort with CompareTo as the comparison, and that sets the
      // printing order instead of dictionary order.
      foreach (var offset in keys.TopoSort((first, second) => first.CompareTo(second)))
      {
        var child = map[offset];
        string offsetText = offset.ToString();
        var sectionNode = child.GetStorageNodes().First();
        string leftOffsetText = sectionNode.LeftOffset.ToString();
        // Eight leading zeros are cut from the text, so "000000001234ABCD" becomes "1234ABCD".
        // Text without that prefix is printed whole, and the left offset gets the same treatment.
        if (offsetText.StartsWith("00000000"))
          offsetText = offsetText.Substring(8);
        if (leftOffsetText.StartsWith("00000000"))
          leftOffsetText = leftOffsetText.Substring(8);
        Console.WriteLine("    " + offsetText + "/" + leftOffsetText + ":  " + child.Signature.ToString(FunctionSignature.Options.Full));
      }
    }

    #endregion
  }
}
