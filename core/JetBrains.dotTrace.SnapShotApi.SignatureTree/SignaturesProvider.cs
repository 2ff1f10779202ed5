/*
 * Builds, once per snapshot, a tree of each distinct function name split on dots: every prefix
 * becomes a namespace node, reused when already present, and the full name becomes a leaf holding
 * the function's id.
 */
using System.Collections.Generic;
using System.Linq;
using JetBrains.Application.Parts;
using JetBrains.Common.Util.SignatureTree;
using JetBrains.dotTrace.SnapShotApi.Performance;

namespace JetBrains.dotTrace.SnapShotApi.SignatureTree
{
  /// <summary>
  /// The snapshot's functions by the dotted parts of their names: namespaces, then the class that
  /// holds methods, then the methods.
  /// </summary>
  [SnapshotComponent("", Instantiation.DemandAnyThreadSafe)]
  public class SignaturesProvider : ISignaturesProvider
  {
    public SignaturesProvider(PerformanceSnapshot snapshot)
    {
      var root = new Node("", null);
      foreach (var id in snapshot.Nodes.Select(n => n.FunctionId).Distinct())
      {
        var name = snapshot.GetSignature(id).FullName;
        var parts = name.Split('.');
        var node = root;
        // Example: A.B.M creates or reuses nodes A and A.B, then adds the leaf A.B.M under A.B; a
        // name without dots goes straight under the root.
        for (var i = 1; i < parts.Length; i++)
          node = node.Child(string.Join(".", parts, 0, i));
        node.Children.Add(new Node(name, new MethodViewData(id)));
      }
      Tree = new SignatureTree(root);
    }

    public SignatureTree Tree { get; }

    private sealed class Node : INamespaceTreeNode
    {
      public Node(string fullName, MethodViewData method)
      {
        FullName = fullName;
        MethodViewData = method;
      }

      public List<Node> Children { get; } = new List<Node>();
      public bool IsLeaf => MethodViewData != null;
      /// <summary>
      /// A node counts as a class once any of its children is a method leaf.
      /// </summary>
      public bool IsClass => Children.Any(c => c.IsLeaf);
      public string FullName { get; }
      public MethodViewData MethodViewData { get; }
      IEnumerable<INamespaceTreeNode> INamespaceTreeNode.Children => Children;

      public Node Child(string fullName)
      {
        // Only non-leaf children are reused, so a method and a namespace of the same full name
        // stay separate nodes.
        var child = Children.FirstOrDefault(c => !c.IsLeaf && c.FullName == fullName);
        if (child == null) Children.Add(child = new Node(fullName, null));
        return child;
      }
    }
  }
}
