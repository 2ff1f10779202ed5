/*
 * Draws a tree node's text shifted right by the width of one "0" when the text's comma is its
 * second character, so that "7,25" starts one digit further right than "12,50". All other text
 * goes through the base drawing unchanged. The shifted path repeats the base drawing steps after
 * moving the left edge. That path requires RenderParams to carry an explicit font.
 */
using JetBrains.Diagnostics;
using JetBrains.UI;
using JetBrains.UI.Controls;
using JetBrains.UI.Extensions;
using JetBrains.UI.RichText;
using JetBrains.Util.Media;
using JetBrains.Util.NetFX.Interop.GraphicsContainers;
using JetBrains.Util.NetFX.Media.Colors;
using GraphicsEx = JetBrains.UI.Extensions.GraphicsEx;
using GraphicsExRuntime = JetBrains.UI.Extensions.GraphicsExRuntime;
using Rectangle = System.Drawing.Rectangle;
using SizeF = System.Drawing.SizeF;

namespace JetBrains.dotTrace.TreeControl
{
  public class AlignedPresentableObject : PresentableObject
  {
    protected override void DrawText(Rectangle bounds, IGraphicsContainer gc, RenderParams renderParams, int left)
    {
      // Nothing is drawn when the text would start to the right of the visible clip area.
      if (left > gc.Graphics.ClipBounds.Right)
        return;

      // A comma at index 1 means exactly one character precedes it; text with no comma gives -1
      // and takes the base path.
      if (RichText.Text.IndexOf(',') != 1)
        base.DrawText(bounds, gc, renderParams, left);
      else
      {
        // NotNull throws with this message if FontOverride is missing; the digit is measured at
        // the container's DPI.
        SizeF sizeOfChar = gc.Graphics.MeasureString("0", renderParams.FontOverride.NotNull("The font is expected to be explicitly defined.").ToWindowsFormsFont(GraphicsEx.Dpi(gc)));
        left += (int)sizeOfChar.Width;

        RichText rt = RichText;
        if (Focused)
        {
          rt = rt.Clone();
          rt.SetColors(FocusedForeColor, JetRgbaColors.Transparent);
        }
        System.Drawing.Size textSize = RichTextSize(gc, renderParams);
        int x = RightToLeft ? System.Math.Max(left, bounds.Right - textSize.Width - 5) : left;
        // The width is taken from the shifted left edge, so it is one digit narrower than in the
        // base drawing.
        Rectangle textBounds = new Rectangle(x, bounds.Top + (bounds.Height - textSize.Height) / 2, bounds.Right - left, textSize.Height);
        RichTextPainter.Draw(rt, gc, textBounds, renderParams);
      }
    }
  }
}
