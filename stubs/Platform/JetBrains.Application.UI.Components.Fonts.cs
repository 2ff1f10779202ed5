// Stand-in for the maker's fonts manager: the font code is shown in.
using JetBrains.DataFlow;
using JetBrains.Util.RichText;

namespace JetBrains.Application.UI.Components.Fonts
{
  public interface IFontsManager
  {
    IProperty<JetFont> DefaultCodeFont { get; }
  }
}
