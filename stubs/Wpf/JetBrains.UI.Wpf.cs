// Stand-in for the maker's WPF platform: the resources every window of the host shares.
using System.Windows;

namespace JetBrains.UI.Wpf
{
  public interface IPlatformResourceDictionary
  {
    ResourceDictionary PlatformResources { get; }
  }

  /// <summary>
  /// Maps the maker's resource names to resources; the configuration tool has none.
  /// </summary>
  public interface IJetBrainsResourceMappingProvider
  {
  }

  [JetBrains.Application.ShellComponent]
  public sealed class JetBrainsResourceMappingProvider : IJetBrainsResourceMappingProvider
  {
  }
}
