using JetBrains.dotTrace.TreeControl.TreeControlSupport;
using Xunit;

namespace Tests.TreeControl
{
  public class TreeAlignmentTests
  {
    [Fact]
    public void ShowNodeTopKeepsTheRowAboveInViewAndShowNodeBottomTheRowBelow()
    {
      var tree = TestTree.Create(out var a, out var a1, out var a2, out _, out var b);
      a.Expanded = true;
      a2.Expanded = true;
      tree.Height = 50;
      var alignment = new TreeAlignment(tree);

      alignment.ShowNodeTop(b);
      // Row 4 (above b) starts at 60 px: the offset puts its top one pixel above the client edge.
      Assert.Equal(61, tree.VertOffset);

      tree.VertOffset = 0;
      alignment.ShowNodeBottom(a1);
      // Row 3 (below a1) ends at 60 px, which is the bottom of the client area.
      Assert.Equal(60 - tree.ClientSize.Height, tree.VertOffset);
    }

    [Fact]
    public void NavigateHorizontalyPullsDeepRowsToFortyPercentAndKeepsAMargin()
    {
      var tree = TestTree.Create(out var a, out _, out var a2, out var a2x, out _);
      a.Expanded = true;
      a2.Expanded = true;
      tree.Width = 100;

      tree.FocusedNode = a2x;
      TreeAlignment.NavigateHorizontaly(tree);
      Assert.Equal((int) (tree.ClientSize.Width * 0.4), a2x.ContentBounds.Left);

      tree.FocusedNode = a;
      TreeAlignment.NavigateHorizontaly(tree);
      Assert.Equal(16, a.ContentBounds.Left);

      // Nothing to scroll: the offset stays 0.
      tree.VirtualWidth = 0;
      tree.HorizOffset = 10;
      Assert.Equal(0, tree.HorizOffset);
    }
  }
}
