/*
 * Base for node renderers. Subclasses must draw a node and report its width, while the defaults
 * leave a renderer inert: no click action, no tooltip, and no reaction to mouse moves or clicks.
 */
using System.Drawing;
using JetBrains.Application.UI.Tooltips;
using JetBrains.dotTrace.TreeModelApi;

namespace JetBrains.dotTrace.TreeControl
{
  public abstract class AbstractTreeControlNodeRenderer : ITreeControlNodeRenderer
  {
    public abstract void RenderNode(Graphics graphics, AbstractTreeNode node, ref Rectangle bounds);
    public abstract int GetOccupiedWidth(AbstractTreeNode node);

    public bool Turned { get; set; }

    public virtual void TryPerformClick(AbstractTreeNode node)
    {
      // Do nothing in default renderer
    }

    /// <summary>
    /// By default the whole node rectangle, as the tree control reports it, is repainted; overrides
    /// can return a smaller area.
    /// </summary>
    public virtual Rectangle GetMinimalUpdateRegion(AbstractTreeNode node)
    {
      return node.Bounds;
    }

    public virtual ITooltipInfo GetToolTip(AbstractTreeNode node)
    {
      return null;
    }

    public virtual bool ReactOnMouseMove
    {
      get { return false; }
    }

    public virtual bool ReactOnMouseClick
    {
      get { return false; }
    }
  }
}
