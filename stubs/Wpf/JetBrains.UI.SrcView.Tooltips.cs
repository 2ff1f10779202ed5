// Stand-in for the maker's tooltip builders: a text tooltip that belongs to an area of a control.
using System.Windows.Forms;
using JetBrains.Application.UI.Tooltips;
using JetBrains.Util.Media;

namespace JetBrains.UI.SrcView.Tooltips
{
  public static class TooltipInfos
  {
    public static TextTooltip FromText(RichText.RichText text) => new TextTooltip(text);
  }

  /// <summary>
  /// Nothing here shows a tooltip, so its text is not kept.
  /// </summary>
  public sealed class TextTooltip
  {
    public TextTooltip(RichText.RichText text) { }

    public ITooltipInfo FromArea(JetPhysicalRect area, Control owner) => new AreaTooltip(area);
  }

  public sealed class AreaTooltip : ITooltipInfo
  {
    public AreaTooltip(JetPhysicalRect area) { Area = area; }

    public JetPhysicalRect Area { get; }

    public bool HitTestToolArea(JetPoint point) => Area.Contains(point.X, point.Y);
  }
}
