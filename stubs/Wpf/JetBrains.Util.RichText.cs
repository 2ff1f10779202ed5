// Stand-in for the maker's font conversions: WPF weight and style to the platform's font styles.
using System.Windows;
using JetBrains.Util.Media;

namespace JetBrains.Util.RichText
{
  public static class JetFontEx
  {
    public static JetFontStyles ToJetFontStyles((FontWeight Weight, FontStyle Style) font) =>
      (font.Weight.ToOpenTypeWeight() >= FontWeights.Bold.ToOpenTypeWeight() ? JetFontStyles.Bold : JetFontStyles.Regular) |
      (font.Style != FontStyles.Normal ? JetFontStyles.Italic : JetFontStyles.Regular);
  }
}
