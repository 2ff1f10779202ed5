/*
 * Checks the tree walkers and deep sorting on the test tree. SubtreeRootWalker's previous and next
 * steps are pinned for a, a1 and the hidden root. TreeableTreeNodeWalker is built from an
 * importance predicate and a descend predicate, and it moves focus to the next important node.
 */
using System.Collections.Generic;
using JetBrains.dotTrace.TreeControl;
using JetBrains.dotTrace.TreeControl.TreeControlSupport;
using Xunit;

namespace Tests.TreeControl
{
  public class WalkerTests
  {
    [Fact]
    public void SubtreeRootWalkerStopsBelowTheHiddenRoot()
    {
      var tree = TestTree.Create(out var a, out var a1, out _, out var a2x, out _);
      var walker = new SubtreeRootWalker(tree);

      // The previous node of a1 is a, while next from a and next from the hidden root each return
      // the node itself.
      Assert.Same(a, walker.GetPreviousNode(a1));
      Assert.Same(a, walker.GetNextNode(a));
      Assert.Same(a.Parent, walker.GetNextNode(a.Parent));
    }

    [Fact]
    public void SortInDepthReachesBelowAnOnlyChild()
    {
      TestTree.Create(out _, out _, out var a2, out var a2x, out _);
      // Children are added out of order under a2x, which is a2's only child, so sorting a2 must
      // recurse to reorder them.
      a2x.Add("z");
      var y = a2x.Add("y");

      a2.SortChildren(Comparer<Node>.Create((l, r) => string.CompareOrdinal(l.Name, r.Name)), true);
      Assert.Same(y, a2x.Children[0]);
    }

    [Fact]
    public void TreeableWalkerFocusesTheNextSatisfyingNodeAndGoesBackOverRows()
    {
      var tree = TestTree.Create(out var a, out _, out var a2, out var a2x, out var b);
      a.Expanded = true;
      a2.Expanded = true;
      // a2x and b are the important nodes, and the walker only descends into expanded nodes.
      var walker = new TreeableTreeNodeWalker(tree, n => n == a2x || n == b, n => ((AbstractTreeNode) n).Expanded);

      // Without a focused node the call is not available.
      Assert.False(walker.IsFocusNextImportantCallAvailable());
      tree.FocusedNode = a;
      walker.FocusNextImportantCall();
      Assert.Same(a2x, tree.FocusedNode);
      walker.FocusNextImportantCall();
      Assert.Same(b, tree.FocusedNode);
      // No important node follows b, so focus stays on b.
      walker.FocusNextImportantCall();
      Assert.Same(b, tree.FocusedNode);

      // Back by row index; row 1 has nothing above it while the root is hidden.
      Assert.Same(a2x, walker.GetPreviousNode(b));
      Assert.Null(walker.GetPreviousNode(a2x));

      // Children of a collapsed node are not entered.
      a2.Expanded = false;
      Assert.Same(b, walker.GetNextNode(a));
    }
  }
}
