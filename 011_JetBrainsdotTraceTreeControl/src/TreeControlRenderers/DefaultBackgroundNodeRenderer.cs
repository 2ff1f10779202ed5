/*
 * Fills each node row with a background color chosen from its own focus state and its parent's,
 * and reserves no width.
 */
using System.Drawing;
using JetBrains.Application.UI.Tooltips;
using JetBrains.dotTrace.UI;

namespace JetBrains.dotTrace.TreeControl.TreeControlRenderers
{
  public class DefaultBackgroundNodeRenderer : AbstractTreeControlNodeRenderer
  {
    public override void RenderNode(Graphics graphics, AbstractTreeNode node, ref Rectangle bounds)
    {
      using (Brush nodeBackBrush = new SolidBrush(GetBackColor(node)))
      {
        // The rectangle is shifted one pixel left while keeping the same width, so the fill starts
        // a pixel before the given bounds.
        graphics.FillRectangle(nodeBackBrush, new Rectangle(bounds.Left - 1, bounds.Top, bounds.Width, bounds.Height));
      }
    }

    public override int GetOccupiedWidth(AbstractTreeNode node)
    {
      return 0;
    }

    public override Rectangle GetMinimalUpdateRegion(AbstractTreeNode node)
    {
      Rectangle updateRect = node.Bounds;
      // An expanded node with children grows the region down to its last child, because the
      // children's background color depends on this node's focus.
      if (node.Expanded && node.Children.Count > 0)
      {
        updateRect = Rectangle.Union(updateRect, node.Children[node.Children.Count - 1].Bounds);        
      }

      return updateRect;
    }

    private static Color GetBackColor(AbstractTreeNode node)
    {
      if (node.Focused)
      {
        if (!node.TreeControl.Focused)
        {
          return DotTraceColorTable.TreeSelectedUnfocusedBackColor;
        }
        
        return DotTraceColorTable.TreeSelectedBackColor;
      }

      // Children of the focused node get their own color, except when that parent is at level
      // zero.
      if (node.Parent != null && node.Parent.Focused)
      {
        if (node.Parent.Level != 0)
          return DotTraceColorTable.TreeViewChildOfFocusedNodeColor;
      }

      return DotTraceColorTable.TreeViewRowBackColor;
    }
  }
}
