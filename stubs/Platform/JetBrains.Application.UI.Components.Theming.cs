// Stand-in for the maker's colour themes.
using JetBrains.DataFlow;

namespace JetBrains.Application.UI.Components.Theming
{
  public enum ColorThemeType
  {
    Light,
    Dark
  }

  public interface IColorThemeManager
  {
    /// <summary>
    /// The name of the theme in use.
    /// </summary>
    IProperty<string> CurrentTheme { get; }
  }
}
