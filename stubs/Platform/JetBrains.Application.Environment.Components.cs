// Stand-in for the maker's environment components: the folder a product keeps its settings in, and
// the interned settings key paths, which nothing here asks.
using JetBrains.Application;
using JetBrains.Application.Parts;
using JetBrains.Util;

namespace JetBrains.Application.Environment.Components
{
  [ShellComponent(Instantiation.DemandAnyThreadSafe)]
  public class ProductSettingsLocation
  {
    public FileSystemPath Folder { get; } =
      FileSystemPath.Parse(System.IO.Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData), "Profiler"));
  }

  [ShellComponent(Instantiation.DemandAnyThreadSafe)]
  public sealed class InternKeyPathComponent
  {
  }
}
