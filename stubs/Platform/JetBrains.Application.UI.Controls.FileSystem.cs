// Stand-in for the maker's common file dialogs: the file and folder pickers of the host.
using JetBrains.Util;

namespace JetBrains.Application.UI.Controls.FileSystem
{
  /// <summary>
  /// A file type a picker offers: its name and extensions ("*" for any).
  /// </summary>
  public sealed class ChooseFileType
  {
    public ChooseFileType(string[] extensions, string name)
    {
      Extensions = extensions;
      Name = name;
    }

    public ChooseFileType(string extension, string name) : this(new[] { extension }, name)
    {
    }

    public static readonly ChooseFileType AllFiles = new ChooseFileType("*", "All Files");

    public string[] Extensions { get; }
    public string Name { get; }
  }

  /// <summary>
  /// The file pickers that do not block the caller; nothing here asks them.
  /// </summary>
  public interface IAsyncCommonFileDialogs
  {
  }

  /// <summary>
  /// Each picker returns the path chosen, or null when cancelled.
  /// </summary>
  public interface ICommonFileDialogs
  {
    FileSystemPath BrowseForSaveFile(string title, ChooseFileType[] fileTypes, FileSystemPath initialDirectory, string initialFileName);
    FileSystemPath BrowseForOpenFile(string title, ChooseFileType[] fileTypes, FileSystemPath initialDirectory);
    FileSystemPath BrowseForFolder(string title, FileSystemPath initialDirectory, string description);
  }
}
