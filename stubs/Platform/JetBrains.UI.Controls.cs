// Stand-in for the maker's control rendering parameters.
using JetBrains.Util.Media;
using JetBrains.Util.RichText;

namespace JetBrains.UI.Controls
{
  public sealed class RenderParams
  {
    /// <summary>
    /// The font to draw with; null means the default font.
    /// </summary>
    public JetFont FontOverride { get; set; }
  }
}
