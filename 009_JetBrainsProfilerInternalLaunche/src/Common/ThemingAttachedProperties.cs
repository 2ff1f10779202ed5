/*
 * Declares two inherited attached properties, a theme name and a theme kind, which descendants
 * pick up from the nearest ancestor that sets them.
 */
using System.Windows;
using JetBrains.Application.UI.Components.Theming;

namespace JetBrains.Common.UI.WPF.Theming
{
  /// <summary>
  /// The colour theme of an element and of everything inside it.
  /// </summary>
  public static class ThemingAttachedProperties
  {
    /// <summary>
    /// Null by default; Inherits makes each descendant read the nearest ancestor's value.
    /// </summary>
    public static readonly DependencyProperty ColorThemeProperty = DependencyProperty.RegisterAttached("ColorTheme",
      typeof(string), typeof(ThemingAttachedProperties), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.Inherits));

    /// <summary>
    /// Defaults to Light wherever no ancestor sets a kind.
    /// </summary>
    public static readonly DependencyProperty ColorThemeTypeProperty = DependencyProperty.RegisterAttached("ColorThemeType",
      typeof(ColorThemeType), typeof(ThemingAttachedProperties),
      new FrameworkPropertyMetadata(ColorThemeType.Light, FrameworkPropertyMetadataOptions.Inherits));
  }
}
