namespace JetBrains.dotTrace.TreeModelApi
{
  /// <summary>
  /// Steps to the next or previous node of the same parent; null past the first or last.
  /// </summary>
  public class SiblingWalker : ITreeNodeWalker
  {
    public IAbstractTreeNode GetNextNode(IAbstractTreeNode node) => Sibling(node, 1);

    public IAbstractTreeNode GetPreviousNode(IAbstractTreeNode node) => Sibling(node, -1);

    private static IAbstractTreeNode Sibling(IAbstractTreeNode node, int step)
    {
      var parent = node.Parent;
      if (parent == null) return null;
      var index = TreeNodeHelper.IndexOf(parent, node);
      var other = index + step;
      return index >= 0 && other >= 0 && other < parent.Children.Count ? parent.GetChildAtIndex(other) : null;
    }
  }
}
