/*
 * Draws tree connector lines as 1-pixel filled rectangles through the horizontal centre of a cell.
 * Vertical lines run full height, or only through the lower half for a root. Child connectors add
 * a horizontal stub from the centre to the right edge.
 */
using System.Drawing;

namespace JetBrains.dotTrace.TreeControl
{
  internal static class RowNodePainter
  {
    public static void DrawRootIndent(Graphics g, Rectangle item, Brush brush, bool isRoot)
    {
      // For a 20x20 cell at (0,0): x = 10, and a root line spans y 10 to 20, otherwise 0 to 20.
      g.FillRectangle(brush, new Rectangle(item.Left + item.Width / 2, isRoot ? item.Top + item.Height / 2 : item.Top, 1, isRoot ? item.Height / 2 : item.Height));
    }

    public static void DrawRootIndent(Graphics g, Rectangle item, Brush brush)
    {
      DrawRootIndent(g, item, brush, false);
    }

    public static void DrawNextChildIndent(Graphics g, Rectangle item, Brush brush, bool isRoot)
    {
      DrawRootIndent(g, item, brush, isRoot);
      g.FillRectangle(brush, new Rectangle(item.Left + item.Width / 2, item.Top + item.Height / 2, item.Width / 2, 1));
    }

    public static void DrawLastChildIndent(Graphics g, Rectangle item, Brush brush, bool isRoot)
    {
      // The last child draws only the upper half vertically, forming an L; a root gets just the
      // horizontal stub.
      if (!isRoot)
        g.FillRectangle(brush, new Rectangle(item.Left + item.Width / 2, item.Top, 1, item.Height / 2));
      g.FillRectangle(brush, new Rectangle(item.Left + item.Width / 2, item.Top + item.Height / 2, item.Width / 2, 1));
    }
  }
}
