using System.Collections.Generic;
using JetBrains.Common.Util.Metadata;

namespace JetBrains.Common.Util.SignatureTree
{
  /// <summary>
  /// A namespace, class or method of the snapshot's functions.
  /// </summary>
  public interface INamespaceTreeNode
  {
    bool IsLeaf { get; }
    bool IsClass { get; }
    string FullName { get; }
    IEnumerable<INamespaceTreeNode> Children { get; }
    MethodViewData MethodViewData { get; }
  }

  public sealed class MethodViewData
  {
    public MethodViewData(FunctionId id) { Id = id; }

    public FunctionId Id { get; }
  }
}
