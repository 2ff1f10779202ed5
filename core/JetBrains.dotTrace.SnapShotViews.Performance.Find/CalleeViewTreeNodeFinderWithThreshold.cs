using System.Collections.Generic;
using JetBrains.DotTrace.DalInterface.Performance.CallTree;

namespace JetBrains.dotTrace.SnapShotViews.Performance.Find
{
  /// <summary>
  /// The paths to a stored node that a view then shows.
  /// </summary>
  public class CalleeViewTreeNodeFinderWithThreshold
  {
    public List<CallTreeSectionNode> Found { get; } = new List<CallTreeSectionNode>();

    public void FindPaths(CallTreeSectionNode node)
    {
      Found.Clear();
      if (node != null) Found.Add(node);
    }
  }
}
