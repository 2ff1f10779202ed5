/*
 * Gives custom shell icons for the viewer's document types and none for other extensions.
 */
using System.IO;
using JetBrains.Application;
using JetBrains.Application.Parts;
using JetBrains.Application.UI.Icons.Shell;
using JetBrains.UI.Avalonia.Icons.SystemIcons;

namespace JetBrains.TimelineViewer.Avalonia.Components
{
  [ShellComponent(Instantiation.DemandAnyThreadSafe)]
  public class CustomShellFileIconProvider : ICustomShellFileIconProvider
  {
    Stream ICustomShellFileIconProvider.TryGetIconData(ShellFileIconId iconId)
    {
      // Lower-casing makes the match case-insensitive, so ".DTT" gets the timeline icon; any other
      // extension yields null.
      return iconId.ExtensionWithDot.ToLowerInvariant() switch
      {
        ".dmw" => TimelineClipart.DotMemoryDocumentIcon,
        ".dtp" or ".dtt" => TimelineClipart.TimelineDocumentIcon,
        _ => null
      };
    }
  }
}
