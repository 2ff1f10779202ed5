/*
 * Renderer that fills a node's background, but only for nodes that pass the highlight predicate
 * given at construction. The fill color is picked from three colors by the node's focus and by
 * whether its tree control has focus.
 */
using System;
using System.Drawing;
using JetBrains.Annotations;

namespace JetBrains.dotTrace.TreeControl
{
  public abstract class BackgroundNodeRendererBase : AbstractTreeControlNodeRenderer
  {
    private readonly Predicate<AbstractTreeNode> myHighlightCondition;
    private readonly Color myNormalColor;
    private readonly Color myFocusedColor;
    private readonly Color mySelectedUnfocusedColor;

    protected BackgroundNodeRendererBase([NotNull] Predicate<AbstractTreeNode> condition, Color normal, Color focused, Color selectedUnfocused)
    {
      myHighlightCondition = condition ?? throw new ArgumentNullException("condition");
      myNormalColor = normal;
      myFocusedColor = focused;
      mySelectedUnfocusedColor = selectedUnfocused;

      Turned = true;
    }

    public override void RenderNode(Graphics graphics, AbstractTreeNode node, ref Rectangle bounds)
    {
      if (!myHighlightCondition(node))
        return;

      using (Brush back = new SolidBrush(GetBackColor(node)))
      {
        // The rectangle is shifted one pixel left with the same width, so the fill starts just
        // before the given bounds.
        graphics.FillRectangle(back, new Rectangle(bounds.Left - 1, bounds.Top, bounds.Width, bounds.Height));
      }
    }
    private Color GetBackColor(AbstractTreeNode node)
    {
      if (node.TreeControl == null)
        throw new ArgumentNullException("Tree Control can not be referenced from the Node");

      // Unfocused nodes get the normal color. A focused node gets the focused color only while its
      // tree control also has focus, and otherwise the selected-unfocused color.
      if (!node.Focused)
        return myNormalColor;

      return node.TreeControl.Focused ? myFocusedColor : mySelectedUnfocusedColor;
    }
  }
}
