/*
 * Walks the snapshot's signature tree depth first and writes each class name to the console. For
 * each method leaf it loads every call tree node of that function and writes how many were found.
 * The action is offered only while a performance snapshot is present, and Execute starts the
 * recursion at the tree root.
 */
using System;
using System.Collections.Generic;
using JetBrains.Application.Components;
using JetBrains.Application.UI.ActionsRevised.Menu;
using JetBrains.dotTrace.SnapShotApi.Performance;

namespace JetBrains.dotTrace.Viewer.Actions.Internal
{
  [ActionAttribute("Check Signature Tree", Id = 9980), Application.UI.ActionSystem.ActionsRevised.Menu.InternalActionAttribute]
  public class DebugCheckSigtreeActionHandler : IExecutableAction
  {
    public bool Update(Application.DataContext.IDataContext context, Application.UI.Actions.ActionPresentation presentation, Application.UI.Actions.DelegateUpdate nextUpdate)
    {
      return context.GetData<PerformanceSnapshot>(DataConstants.Snapshot) != null;
    }

    public void Execute(Application.DataContext.IDataContext context, Application.UI.Actions.DelegateExecute nextExecute)
    {
      PerformanceSnapshot snapshot = context.GetData<PerformanceSnapshot>(DataConstants.Snapshot);
      if (snapshot == null)
        return;

      ExploreNode(snapshot.ComponentContainer.GetComponent<SnapShotApi.SignatureTree.ISignaturesProvider>().Tree.Root, snapshot);
    }

    /// <summary>
    /// An inner node first prints its name if it is a class, then recurses into every child. A leaf
    /// is a method, and its view id is converted to a function id before loading. The recursion
    /// goes as deep as the tree.
    /// </summary>
    private static void ExploreNode(JetBrains.Common.Util.SignatureTree.INamespaceTreeNode node, PerformanceSnapshot snapshot)
    {
      if (!node.IsLeaf)
      {
        if (node.IsClass)
          Console.WriteLine(node.FullName);

        foreach (JetBrains.Common.Util.SignatureTree.INamespaceTreeNode child in node.Children)
          ExploreNode(child, snapshot);
      }
      else
      {
        JetBrains.Common.Util.Metadata.FunctionId fid = DotTrace.DalInterface.Performance.Fuids.FuidConverter.ToDotTraceFid(node.MethodViewData.Id);
        // The root and invalid function ids are skipped, so no nodes are loaded for them.
        if (fid != Profiler.Snapshot.Interface.Section.KnownFunctionId.RootId &&
            fid != Profiler.Snapshot.Interface.Section.KnownFunctionId.Invalid)
          IsAchievable(fid, snapshot);
      }
    }

    private static void IsAchievable(JetBrains.Common.Util.Metadata.FunctionId id, PerformanceSnapshot snapshot)
    {
      List<DotTrace.DalInterface.Performance.CallTree.CallTreeSectionNode> nodes = snapshot.LoadAllNodes(id, null, null);
      Console.WriteLine("Loaded {0} nodes", nodes.Count);
    }
  }
}
