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

namespace JetBrains.Application.UI.Components.Fonts
{
  using JetBrains.Application.Parts;

  /// <summary>
  /// The code font the user set; none is set here.
  /// </summary>
  [ShellComponent(Instantiation.DemandAnyThreadSafe)]
  public sealed class FontsManager : IFontsManager
  {
    public IProperty<JetFont> DefaultCodeFont { get; } = new Property<JetFont>("DefaultCodeFont");
  }
}
