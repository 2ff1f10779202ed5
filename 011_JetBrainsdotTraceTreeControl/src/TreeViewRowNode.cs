using System;
using System.Drawing;
using JetBrains.Util.NetFX.Interop.GraphicsContainers;

namespace JetBrains.dotTrace.TreeControl
{
  /// <summary>
  /// A node drawn as one row: a connector cell per level, then the collapse button cell, then the
  /// content. Top-level rows have level 1.
  /// </summary>
  public abstract class TreeViewRowNode : AbstractTreeNode
  {
    /// <summary>
    /// Width of the indentation and the collapse button, where the content starts.
    /// </summary>
    public override int RealLevelWidth => (Level + 1) * cLevelOffset;

    public override int PreferredWidth => RealLevelWidth + ContentPreferredWidth;

    public override int PreferredWidthFast => RealLevelWidth + ContentPreferredWidthFast;

    public Rectangle ContentBounds
    {
      get
      {
        var bounds = Bounds;
        return new Rectangle(bounds.Left + RealLevelWidth, bounds.Top, Math.Max(0, bounds.Width - RealLevelWidth), bounds.Height);
      }
    }

    protected abstract int ContentPreferredWidth { get; }

    protected abstract int ContentPreferredWidthFast { get; }

    protected abstract void DrawContent(Rectangle bounds, IGraphicsContainer gc);

    protected virtual Rectangle GetContentBounds() => ContentBounds;

    protected virtual Rectangle GetMainImageBounds()
    {
      var bounds = Bounds;
      return new Rectangle(bounds.Left + Level * cLevelOffset, bounds.Top, cLevelOffset, bounds.Height);
    }

    protected virtual Color GetForeColor() => Focused && TreeControl.Focused ? SystemColors.HighlightText : SystemColors.WindowText;

    /// <summary>
    /// Draws a plus or minus box for a node with children.
    /// </summary>
    protected virtual void PaintCollapseStateButton(Rectangle bounds, IGraphicsContainer gc)
    {
      if (!HasChildren) return;
      var box = new Rectangle(bounds.Left + bounds.Width / 2 - 4, bounds.Top + bounds.Height / 2 - 4, 8, 8);
      var middle = box.Top + 4;
      gc.Graphics.DrawRectangle(SystemPens.ControlDark, box);
      gc.Graphics.DrawLine(SystemPens.WindowText, box.Left + 2, middle, box.Right - 2, middle);
      if (!Expanded)
        gc.Graphics.DrawLine(SystemPens.WindowText, box.Left + 4, box.Top + 2, box.Left + 4, box.Bottom - 2);
    }

    public override void OnPaint(IGraphicsContainer gc)
    {
      var bounds = Bounds;
      var cell = new Rectangle(bounds.Left + (Level - 1) * cLevelOffset, bounds.Top, cLevelOffset, bounds.Height);
      var isRoot = NodeIndex == 1;
      var g = gc.Graphics;
      var brush = SystemBrushes.ControlDark;
      if (IsLastChild(this))
        RowNodePainter.DrawLastChildIndent(g, cell, brush, isRoot);
      else
        RowNodePainter.DrawNextChildIndent(g, cell, brush, isRoot);
      // The ancestors' cells carry a vertical line where the ancestor has siblings below.
      for (var ancestor = Parent; ancestor != null && ancestor.Level > 0; ancestor = ancestor.Parent)
      {
        cell.X -= cLevelOffset;
        if (!IsLastChild(ancestor))
          RowNodePainter.DrawRootIndent(g, cell, brush);
      }

      PaintCollapseStateButton(GetMainImageBounds(), gc);
      DrawContent(GetContentBounds(), gc);
    }

    private static bool IsLastChild(AbstractTreeNode node) =>
      node.Parent == null || node.Parent.Children[node.Parent.Children.Count - 1] == node;
  }
}
