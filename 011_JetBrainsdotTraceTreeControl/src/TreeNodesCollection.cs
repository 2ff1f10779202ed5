using System.Collections;

namespace JetBrains.dotTrace.TreeControl
{
  /// <summary>
  /// Read-only list of tree nodes: a node's children, or the rows of a tree control.
  /// </summary>
  public class TreeNodesCollection : ICollection
  {
    public static readonly TreeNodesCollection Empty = new TreeNodesCollection(new ArrayList());

    protected readonly ArrayList myNodes;

    public TreeNodesCollection(ArrayList nodes)
    {
      myNodes = nodes;
    }

    public AbstractTreeNode this[int index] => (AbstractTreeNode) myNodes[index];

    public int Count => myNodes.Count;

    public void ClearAll() => myNodes.Clear();

    public IEnumerator GetEnumerator() => myNodes.GetEnumerator();

    void ICollection.CopyTo(System.Array array, int index) => myNodes.CopyTo(array, index);

    object ICollection.SyncRoot => myNodes.SyncRoot;

    bool ICollection.IsSynchronized => false;
  }

  /// <summary>
  /// The children of a node, which the node adds, removes and sorts.
  /// </summary>
  public class MutableTreeNodeCollection : TreeNodesCollection
  {
    public MutableTreeNodeCollection() : base(new ArrayList())
    {
    }

    public void Add(AbstractTreeNode node) => myNodes.Add(node);

    public void Remove(AbstractTreeNode node) => myNodes.Remove(node);

    public void Clear() => myNodes.Clear();

    /// <summary>
    /// Sorts the nodes and, in depth, the children of each node as well.
    /// </summary>
    public void SortDepth(IComparer comparer, bool inDepth)
    {
      myNodes.Sort(comparer);
      if (!inDepth) return;
      foreach (AbstractTreeNode node in myNodes)
        (node.Children as MutableTreeNodeCollection)?.SortDepth(comparer, true);
    }
  }
}
