// Stand-in for the maker's colour conversions between System.Drawing and the platform's colours.
using System.Drawing;
using JetBrains.Util.Media;

namespace JetBrains.Util.NetFX.Media.Colors
{
  public static class ColorsWinEx
  {
    public static JetRgbaColor ToJetRgbaColor(Color color) => new JetRgbaColor(color.R, color.G, color.B, color.A);

    public static Color ToWinFormsColor(this JetRgbaColor color) => Color.FromArgb(color.A, color.R, color.G, color.B);
  }
}
