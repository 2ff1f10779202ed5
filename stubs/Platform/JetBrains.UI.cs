// Stand-in for the maker's rich text painter: measures and draws rich text with System.Drawing.
using System.Drawing;
using JetBrains.UI.Controls;
using JetBrains.UI.Extensions;
using JetBrains.Util.NetFX.Interop.GraphicsContainers;
using JetBrains.Util.NetFX.Media.Colors;

namespace JetBrains.UI
{
  public static class RichTextPainter
  {
    public static Size GetSize(RichText.RichText text, IGraphicsContainer gc, RenderParams renderParams, int lines)
    {
      using (var font = GetFont(text, gc, renderParams))
        return Size.Ceiling(gc.Graphics.MeasureString(text.Text, font));
    }

    public static void Draw(RichText.RichText text, IGraphicsContainer gc, Rectangle bounds, RenderParams renderParams)
    {
      using (var font = GetFont(text, gc, renderParams))
      using (var back = new SolidBrush(text.Style.BackColor.ToWinFormsColor()))
      using (var fore = new SolidBrush(text.Style.ForeColor.ToWinFormsColor()))
      {
        gc.Graphics.FillRectangle(back, bounds);
        gc.Graphics.DrawString(text.Text, font, fore, bounds);
      }
    }

    private static Font GetFont(RichText.RichText text, IGraphicsContainer gc, RenderParams renderParams) =>
      renderParams.FontOverride == null
        ? new Font(SystemFonts.DefaultFont, (FontStyle) text.Style.FontStyle)
        : renderParams.FontOverride.ToWindowsFormsFont(GraphicsEx.Dpi(gc));
  }
}
