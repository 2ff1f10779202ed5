// Stand-in for the maker's control rendering parameters.
using JetBrains.Util.Media;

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
