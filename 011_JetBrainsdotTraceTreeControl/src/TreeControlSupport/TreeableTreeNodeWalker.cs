/*
 * Walker bound to a tree control. It moves focus to the next node that the base walker finds with
 * the given predicates, and steps back by visible row index.
 */
using System;
using JetBrains.DotTrace.DataStructures.CallTree.Backend;
using JetBrains.dotTrace.TreeModelApi;

namespace JetBrains.dotTrace.TreeControl.TreeControlSupport
{
  public class TreeableTreeNodeWalker : TreeNodeWalker, IFocusNextImportantCallProvider
  {
    private readonly TreeControl _treeCtrl;

    public TreeableTreeNodeWalker(TreeControl tree, Predicate<IAbstractTreeNode> satisfyPredicate, Predicate<IAbstractTreeNode> shouldExpandPredicate) : base(satisfyPredicate, shouldExpandPredicate)
    {
      _treeCtrl = tree;
    }

    public AbstractTreeNode FocusedNode
    {
      get { return _treeCtrl.FocusedNode; }
      set { _treeCtrl.FocusedNode = value; }
    }

    public void FocusNextImportantCall()
    {
      // When the walker returns null, focus stays where it is.
      IAbstractTreeNode node = GetNextNode(FocusedNode);
      if (node != null)
        FocusedNode = (AbstractTreeNode) node;
    }

    public bool IsFocusNextImportantCallAvailable()
    {
      return FocusedNode != null;
    }

    protected override IAbstractTreeNode ProcessBackNode(IAbstractTreeNode node)
    {
      int index = (node as AbstractTreeNode).NodeIndex;
      bool rootVisible = ((AbstractTreeNode)node).TreeControl.RootVisible;
      IAbstractTreeNode previousNode = null;
      // Indices outside 1 to the row count give null, and at index 1 the row at position zero is
      // returned only when RootVisible is true.
      if (index > 0 && index <= ((AbstractTreeNode)node).TreeControl.Nodes.Count)
        previousNode = (index > 1 || rootVisible) ? ((AbstractTreeNode)node).TreeControl.Nodes[index - 1] : null;
      return previousNode;
    }
  }
}
