// Stand-in for the maker's WPF platform: a component whose resources the shell's windows hold.
using System.Windows;

namespace JetBrains.Application
{
  public interface IResourceProvider
  {
    ResourceDictionary Resources { get; }
  }
}
