// Stand-in for the maker's colour themes.
using JetBrains.DataFlow;

namespace JetBrains.Application.UI.Components.Theming
{
  public enum ColorThemeType
  {
    Light
  }

  /// <summary>
  /// A colour theme by name.
  /// </summary>
  public sealed class ColorTheme
  {
    public string Name { get; set; }
  }

  public interface IColorThemeManager
  {
    /// <summary>
    /// The name of the theme in use.
    /// </summary>
    IProperty<string> CurrentTheme { get; }
  }

  /// <summary>
  /// The light theme is in use; nothing here switches it.
  /// </summary>
  [ShellComponent]
  public sealed class ColorThemeManager : IColorThemeManager
  {
    public IProperty<string> CurrentTheme { get; } = new Property<string>("CurrentTheme", nameof(ColorThemeType.Light));
  }
}
