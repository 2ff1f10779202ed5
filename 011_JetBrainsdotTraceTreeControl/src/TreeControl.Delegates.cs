/*
 * Signatures for per-node event handlers, one of which carries an isNew flag, and for background
 * painting callbacks.
 */
namespace JetBrains.dotTrace.TreeControl
{
  public delegate void RowNodeEventHandler(AbstractTreeNode node);

  public delegate void RowNodeClassifiedEventHandler(AbstractTreeNode node, bool isNew);

  public delegate void PaintBackgroundDelegate(System.Drawing.Graphics graphics);

}
