// Stand-in for the maker's rich-text helpers: the font that text is drawn in.
using System.Drawing;
using JetBrains.UI.Utils;
using JetBrains.Util.Media;

namespace JetBrains.Util.RichText
{
  /// <summary>
  /// A font by family, size in device-independent pixels (1/96 inch) and style.
  /// </summary>
  public sealed class JetFont
  {
    public JetFont(string family, double size, JetFontStyles styles)
    {
      Family = family;
      Size = size;
      Styles = styles;
    }

    public string Family { get; }
    public double Size { get; }
    public JetFontStyles Styles { get; }

    public Font ToWindowsFormsFont(DpiResolution dpi)
    {
      var style = ((Styles & JetFontStyles.Bold) != 0 ? FontStyle.Bold : FontStyle.Regular) |
                  ((Styles & JetFontStyles.Italic) != 0 ? FontStyle.Italic : FontStyle.Regular);
      return new Font(Family, (float) (Size * dpi.DpiY / 96), style, GraphicsUnit.Pixel);
    }
  }
}
