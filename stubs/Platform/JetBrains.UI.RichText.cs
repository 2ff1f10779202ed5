// Stand-in for the maker's rich text: a text with one style (font style and colours).
using JetBrains.Util.Media;

namespace JetBrains.UI.RichText
{
  public sealed class TextStyle
  {
    public TextStyle(JetFontStyles fontStyle, JetRgbaColor foreColor, JetRgbaColor backColor)
    {
      FontStyle = fontStyle;
      ForeColor = foreColor;
      BackColor = backColor;
    }

    public JetFontStyles FontStyle { get; }
    public JetRgbaColor ForeColor { get; }
    public JetRgbaColor BackColor { get; }
  }

  public sealed class RichText
  {
    public static readonly RichText Empty = new RichText("", new TextStyle(JetFontStyles.Regular, JetRgbaColors.Black, JetRgbaColors.Transparent));

    public static implicit operator RichText(string text) => new RichText(text, Empty.Style);

    public RichText(string text, TextStyle style)
    {
      Text = text;
      Style = style;
    }

    /// <summary>
    /// Plain text, in the style of <see cref="Empty"/>.
    /// </summary>
    public RichText(string text) : this(text, Empty.Style)
    {
    }

    public string Text { get; }

    public TextStyle Style { get; private set; }

    public RichText Clone() => new RichText(Text, Style);

    public void SetColors(JetRgbaColor foreColor, JetRgbaColor backColor) =>
      Style = new TextStyle(Style.FontStyle, foreColor, backColor);

    public override string ToString() => Text;
  }
}
