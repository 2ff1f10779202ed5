/*
 * A tree reached from its root node, plus an expansion-change handler.
 */
namespace JetBrains.dotTrace.TreeModelApi
{
  public interface IAbstractTree
  {
    IAbstractTreeNode Root { get; }
  }

  public delegate void ExpandedChangedHandler(object sender, IAbstractTreeNode node);
}
