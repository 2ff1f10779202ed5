using System;

namespace JetBrains.dotTrace.TreeModelApi
{
  /// <summary>
  /// Walks the tree in depth-first order to the nearest node that satisfies the predicate, going
  /// into a node's children only where the expand predicate allows.
  /// </summary>
  public class TreeNodeWalker : ITreeNodeWalker
  {
    private readonly Predicate<IAbstractTreeNode> mySatisfyPredicate;
    private readonly Predicate<IAbstractTreeNode> myShouldExpandPredicate;

    public TreeNodeWalker(Predicate<IAbstractTreeNode> satisfyPredicate, Predicate<IAbstractTreeNode> shouldExpandPredicate)
    {
      mySatisfyPredicate = satisfyPredicate;
      myShouldExpandPredicate = shouldExpandPredicate;
    }

    public IAbstractTreeNode GetNextNode(IAbstractTreeNode node)
    {
      do
      {
        var firstChild = myShouldExpandPredicate(node) ? TreeNodeHelper.GetFirstChild(node) : null;
        node = firstChild ?? TreeNodeHelper.GetNextAfterMe(node);
      } while (node != null && !mySatisfyPredicate(node));
      return node;
    }

    public IAbstractTreeNode GetPreviousNode(IAbstractTreeNode node)
    {
      do
      {
        node = ProcessBackNode(node);
      } while (node != null && !mySatisfyPredicate(node));
      return node;
    }

    /// <summary>
    /// The node before this one in depth-first order: the last descendant of the previous sibling,
    /// else the parent.
    /// </summary>
    protected virtual IAbstractTreeNode ProcessBackNode(IAbstractTreeNode node)
    {
      var parent = node.Parent;
      if (parent == null) return null;
      var index = TreeNodeHelper.IndexOf(parent, node);
      if (index <= 0) return parent;
      var previous = parent.GetChildAtIndex(index - 1);
      while (myShouldExpandPredicate(previous) && previous.Children.Count > 0)
        previous = previous.GetChildAtIndex(previous.Children.Count - 1);
      return previous;
    }
  }
}
