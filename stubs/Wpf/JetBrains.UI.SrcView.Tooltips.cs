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

  public sealed class TextTooltip
  {
    public TextTooltip(RichText.RichText text) { Text = text; }

    public RichText.RichText Text { get; }

    public ITooltipInfo FromArea(JetPhysicalRect area, Control owner) => new AreaTooltip(Text, area);
  }

  public sealed class AreaTooltip : ITooltipInfo
  {
    public AreaTooltip(RichText.RichText text, JetPhysicalRect area)
    {
      Text = text;
      Area = area;
    }

    public RichText.RichText Text { get; }
    public JetPhysicalRect Area { get; }

    public bool HitTestToolArea(JetPoint point) => Area.Contains(point.X, point.Y);
  }
}
