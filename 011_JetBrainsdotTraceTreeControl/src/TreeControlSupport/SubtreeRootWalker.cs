/*
 * Walker whose next and previous steps both climb from a node to the top of its subtree: the root
 * when the root is shown, otherwise the root's child on the node's path.
 */
using JetBrains.dotTrace.TreeModelApi;

namespace JetBrains.dotTrace.TreeControl.TreeControlSupport
{
  public class SubtreeRootWalker : ITreeNodeWalker
  {
    private readonly TreeControl _treeCtrl;

    public SubtreeRootWalker(TreeControl control)
    {
      _treeCtrl = control;
    }

    public IAbstractTreeNode GetNextNode(IAbstractTreeNode node)
    {
      return ProcessNode(node);
    }

    public IAbstractTreeNode GetPreviousNode(IAbstractTreeNode node)
    {
      return ProcessNode(node);
    }

    private IAbstractTreeNode ProcessNode(IAbstractTreeNode node)
    {
      if (node.Parent == null)
      {
        return node;
      } 
      IAbstractTreeNode parentNode = node;
      // Example: for root R, child A and grandchild B, starting at B gives A when RootVisible is
      // false and R when it is true.
      while (parentNode.Parent != null && (_treeCtrl.RootVisible || (parentNode.Parent.Parent != null)))
      {
        parentNode = parentNode.Parent;
      }
      return parentNode;
    }
  }
}
