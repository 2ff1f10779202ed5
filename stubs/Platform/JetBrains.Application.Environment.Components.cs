// Stand-in for the maker's settings location: the folder a product keeps its settings in.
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
}
