using System.Collections;

namespace JetBrains.dotTrace.TreeModelApi
{
  public interface IAbstractTreeNode
  {
    IAbstractTreeNode Parent { get; set; }

    ICollection Children { get; }

    IAbstractTreeNode GetChildAtIndex(int index);
  }
}
