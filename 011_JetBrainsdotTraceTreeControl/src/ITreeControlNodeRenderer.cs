/*
 * Contract for an object that paints part of a tree node row, reports its width and repaint area,
 * supplies tooltips and handles clicks.
 */
using System.Drawing;
using JetBrains.Application.UI.Tooltips;

namespace JetBrains.dotTrace.TreeControl
{
  public interface ITreeControlNodeRenderer
  {
    void RenderNode(Graphics graphics, AbstractTreeNode node, ref Rectangle bounds);
    int GetOccupiedWidth(AbstractTreeNode node);

    bool ReactOnMouseMove { get; }
    bool ReactOnMouseClick { get; }

    Rectangle GetMinimalUpdateRegion(AbstractTreeNode node);

    ITooltipInfo GetToolTip(AbstractTreeNode node);

    void TryPerformClick(AbstractTreeNode node);

    bool Turned { get; set; }
  }
}
