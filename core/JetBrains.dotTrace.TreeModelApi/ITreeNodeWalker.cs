namespace JetBrains.dotTrace.TreeModelApi
{
  /// <summary>
  /// Moves from a node to the next or previous node of interest; null when there is none.
  /// </summary>
  public interface ITreeNodeWalker
  {
    IAbstractTreeNode GetNextNode(IAbstractTreeNode node);

    IAbstractTreeNode GetPreviousNode(IAbstractTreeNode node);
  }
}
