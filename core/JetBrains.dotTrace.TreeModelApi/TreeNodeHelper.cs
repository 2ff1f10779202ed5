namespace JetBrains.dotTrace.TreeModelApi
{
  public static class TreeNodeHelper
  {
    public static IAbstractTreeNode GetFirstChild(IAbstractTreeNode node) =>
      node.Children.Count > 0 ? node.GetChildAtIndex(0) : null;

    /// <summary>
    /// The next sibling of the node, else of its nearest ancestor that has one; null at the end of
    /// the tree.
    /// </summary>
    public static IAbstractTreeNode GetNextAfterMe(IAbstractTreeNode node)
    {
      for (var current = node; current.Parent != null; current = current.Parent)
      {
        var parent = current.Parent;
        var index = IndexOf(parent, current);
        if (index >= 0 && index + 1 < parent.Children.Count)
          return parent.GetChildAtIndex(index + 1);
      }
      return null;
    }

    internal static int IndexOf(IAbstractTreeNode parent, IAbstractTreeNode child)
    {
      var index = 0;
      foreach (var node in parent.Children)
      {
        if (ReferenceEquals(node, child)) return index;
        index++;
      }
      return -1;
    }
  }
}
