// Stand-in for the maker's colour themes.
using JetBrains.DataFlow;

namespace JetBrains.Application.UI.Components.Theming
{
  public enum ColorThemeType
  {
    Light,
    Dark
  }

  /// <summary>
  /// The colours of a theme by name.
  /// </summary>
  public sealed class ColorTheme
  {
    public string Name { get; set; }
    public System.Collections.Generic.Dictionary<string, JetBrains.Util.Media.JetRgbaColor> Colors { get; } =
      new System.Collections.Generic.Dictionary<string, JetBrains.Util.Media.JetRgbaColor>();
  }

  public interface IColorThemeManager
  {
    /// <summary>
    /// The name of the theme in use.
    /// </summary>
    IProperty<string> CurrentTheme { get; }
  }
}
