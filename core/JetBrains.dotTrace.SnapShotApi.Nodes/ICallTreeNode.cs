using System.Collections.Generic;
using JetBrains.Common.Util.Metadata;
using JetBrains.DotTrace.DalInterface.Performance.CallTree;

namespace JetBrains.dotTrace.SnapShotApi.Nodes
{
  /// <summary>
  /// A node of a call tree view: the stored nodes it stands for (one, or several merged).
  /// </summary>
  public interface ICallTreeNode<out T> where T : IMeasureNode
  {
    FunctionId FunctionId { get; }
    T Measure { get; }
    bool HasParents { get; }
    IEnumerable<ICallTreeNode<T>> GetParents();
    IEnumerable<ICallTreeNode<T>> GetChildren();
    List<CallTreeSectionNode> GetStorageNodes();
  }

  public static class NodeLogic
  {
    public static FunctionId FId(this ICallTreeNode<IMeasureNode> node) => node.FunctionId;
  }
}
