// Stand-in for the maker's file-system tracker, which tells of changed files; nothing here asks it.
using JetBrains.Application.Parts;

namespace JetBrains.Application.FileSystemTracker
{
  public interface IFileSystemTracker
  {
  }

  [ShellComponent(Instantiation.DemandAnyThreadSafe)]
  public sealed class FileSystemTracker : IFileSystemTracker
  {
  }
}
