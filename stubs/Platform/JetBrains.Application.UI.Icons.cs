// Stand-in for the maker's icon services: the icon theme and icons of shell file types.
using System.IO;

namespace JetBrains.Application.UI.Icons.Settings
{
  public enum IconThemeSelection
  {
    Light,
    Dark
  }

  public enum IconThemeSelectionExtensionForFluentDesign
  {
    None
  }

  public sealed class IconThemeFullSelection
  {
    public IconThemeFullSelection(IconThemeSelection selection, IconThemeSelectionExtensionForFluentDesign extension)
    {
      Selection = selection;
    }

    public IconThemeSelection Selection { get; }
  }
}

namespace JetBrains.Application.UI.Icons.Shell
{
  public sealed class ShellFileIconId
  {
    public ShellFileIconId(string extensionWithDot) { ExtensionWithDot = extensionWithDot; }

    public string ExtensionWithDot { get; }
  }

  /// <summary>
  /// Supplies the icon of a file type, or null to leave it to other providers.
  /// </summary>
  public interface ICustomShellFileIconProvider
  {
    Stream TryGetIconData(ShellFileIconId iconId);
  }
}
