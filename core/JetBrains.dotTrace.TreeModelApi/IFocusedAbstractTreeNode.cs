namespace JetBrains.dotTrace.TreeModelApi
{
  /// <summary>
  /// A tree node that can hold the focus of its tree.
  /// </summary>
  public interface IFocusedAbstractTreeNode
  {
  }
}
