/*
 * Defines a navigable tree node: a settable parent link, untyped children, and child lookup by
 * position.
 */
using System.Collections;

namespace JetBrains.dotTrace.TreeModelApi
{
  public interface IAbstractTreeNode
  {
    IAbstractTreeNode Parent { get; set; }

    /// <summary>
    /// What the node shows.
    /// </summary>
    object Data { get; }

    ICollection Children { get; }

    IAbstractTreeNode GetChildAtIndex(int index);
  }
}
