using System.Collections.Generic;
using JetBrains.dotTrace.SnapShotApi.Nodes;

namespace JetBrains.dotTrace.SnapShotViews.Performance.TabRoots
{
  /// <summary>
  /// A tab of the call tree from its roots: the whole snapshot, a thread or a call's subtree.
  /// </summary>
  public class CallTreeTabRoot : ITabRoot
  {
    public CallTreeTabRoot(string name, IReadOnlyList<ICallTreeNode<IMeasureNode>> roots)
    {
      Name = name;
      Roots = roots;
    }

    public string Name { get; }
    public string ShortName => Name;
    public IReadOnlyList<ICallTreeNode<IMeasureNode>> Roots { get; }
  }
}
