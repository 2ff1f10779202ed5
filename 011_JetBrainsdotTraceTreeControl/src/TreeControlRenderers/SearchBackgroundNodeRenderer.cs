/*
 * Background renderer built from a node predicate, the search highlight color and the two
 * selection colors, which all go to the base class; it reserves no width.
 */
using System;
using JetBrains.Annotations;
using JetBrains.dotTrace.UI;

namespace JetBrains.dotTrace.TreeControl.TreeControlRenderers
{
  public class SearchBackgroundNodeRenderer : BackgroundNodeRendererBase
  {
    public SearchBackgroundNodeRenderer([NotNull] Predicate<AbstractTreeNode> condition)
      : base(condition, DotTraceColorTable.SearchHighlightBackColor, DotTraceColorTable.TreeSelectedBackColor, DotTraceColorTable.TreeSelectedUnfocusedBackColor)
    {
    }

    public override int GetOccupiedWidth(AbstractTreeNode node)
    {
      return 0;
    }
  }
}
