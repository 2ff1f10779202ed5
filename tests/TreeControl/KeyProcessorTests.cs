/*
 * Drives KeyProcessor on the five-node test tree by building KeyEventArgs and reading back
 * Handled. The tests cover focus moves, stopping at the ends or wrapping when focus is cyclic,
 * Right/Left expand and enter, and which expand keys count as handled.
 */
using System.Windows.Forms;
using JetBrains.dotTrace.TreeControl;
using Xunit;

namespace Tests.TreeControl
{
  public class KeyProcessorTests
  {
    private static bool Press(KeyProcessor processor, Keys keys)
    {
      var args = new KeyEventArgs(keys);
      processor.ProcessKey(args);
      return args.Handled;
    }

    [Fact]
    public void UpAndDownStopAtTheEndsUnlessFocusIsCyclic()
    {
      // With a expanded and a2 collapsed, the rows are a, a1, a2 and b.
      var tree = TestTree.Create(out var a, out var a1, out _, out _, out var b);
      a.Expanded = true;
      var processor = new KeyProcessor(tree);

      // With no focused node, the first Down focuses the first row a.
      Assert.True(Press(processor, Keys.Down));
      Assert.Same(a, tree.FocusedNode);
      Press(processor, Keys.Down);
      Assert.Same(a1, tree.FocusedNode);
      Press(processor, Keys.End);
      Assert.Same(b, tree.FocusedNode);
      // Down on the last row b is not cyclic, so focus stays on b.
      Press(processor, Keys.Down);
      Assert.Same(b, tree.FocusedNode);
      Press(processor, Keys.Home);
      // Home moves to a, and Up from the first row stays there.
      Press(processor, Keys.Up);
      Assert.Same(a, tree.FocusedNode);

      processor.CyclicFocus = true;
      // With cyclic focus, Up from a wraps to b and Down from b wraps back to a.
      Press(processor, Keys.Up);
      Assert.Same(b, tree.FocusedNode);
      Press(processor, Keys.Down);
      Assert.Same(a, tree.FocusedNode);
    }

    [Fact]
    public void RightExpandsThenEntersAndLeftCollapsesThenLeaves()
    {
      var tree = TestTree.Create(out var a, out var a1, out var a2, out _, out _);
      var processor = new KeyProcessor(tree);
      tree.FocusedNode = a;

      Press(processor, Keys.Right);
      Assert.True(a.Expanded);
      Assert.Same(a, tree.FocusedNode);
      Press(processor, Keys.Right);
      Assert.Same(a1, tree.FocusedNode);
      // a1 has no children, so Right moves on to the next row a2. Left from a2 goes to its parent
      // a, and Left on expanded a collapses it.
      Press(processor, Keys.Right);
      Assert.Same(a2, tree.FocusedNode);
      Press(processor, Keys.Left);
      Assert.Same(a, tree.FocusedNode);
      Press(processor, Keys.Left);
      Assert.False(a.Expanded);
    }

    [Fact]
    public void ExpandKeysActOnNodesWithChildrenOnly()
    {
      var tree = TestTree.Create(out var a, out var a1, out _, out _, out _);
      var processor = new KeyProcessor(tree);
      // Counts KeyProcessed events. The expected 3 matches the three presses asserted as handled:
      // Return, Subtract and Add.
      var processed = 0;
      processor.KeyProcessed += (sender, args) => processed++;
      tree.FocusedNode = a;

      Assert.True(Press(processor, Keys.Return));
      Assert.True(a.Expanded);
      Assert.True(Press(processor, Keys.Subtract));
      Assert.False(a.Expanded);
      // Subtract on an already collapsed a is not handled.
      Assert.False(Press(processor, Keys.Subtract));
      Assert.True(Press(processor, Keys.Add));
      Assert.True(a.Expanded);
      tree.FocusedNode = a1;
      // Return on leaf a1 is not handled, and neither is Ctrl+Down.
      Assert.False(Press(processor, Keys.Return));
      Assert.False(Press(processor, Keys.Down | Keys.Control));
      Assert.Equal(3, processed);
    }
  }
}
