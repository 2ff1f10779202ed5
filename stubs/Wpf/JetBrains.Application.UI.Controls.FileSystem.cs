// Stand-in for the maker's common file dialogs: the system's open, save and folder pickers.
using System.Linq;
using System.Windows.Forms;
using JetBrains.Application.Parts;
using JetBrains.Util;

namespace JetBrains.Application.UI.Controls.FileSystem
{
  [ShellComponent(Instantiation.DemandAnyThreadSafe)]
  public sealed class CommonFileDialogs : ICommonFileDialogs, IAsyncCommonFileDialogs
  {
    public FileSystemPath BrowseForSaveFile(string title, ChooseFileType[] fileTypes, FileSystemPath initialDirectory, string initialFileName) =>
      Show(new SaveFileDialog {FileName = initialFileName}, title, fileTypes, initialDirectory);

    public FileSystemPath BrowseForOpenFile(string title, ChooseFileType[] fileTypes, FileSystemPath initialDirectory) =>
      Show(new OpenFileDialog(), title, fileTypes, initialDirectory);

    public FileSystemPath BrowseForFolder(string title, FileSystemPath initialDirectory, string description)
    {
      // The system's folder picker shows one text above its folders: the title, then the description.
      var text = string.Join("\n", new[] {title, description}.Where(s => !string.IsNullOrEmpty(s)));
      using (var dialog = new FolderBrowserDialog {Description = text, SelectedPath = initialDirectory?.FullPath ?? ""})
        return dialog.ShowDialog() == DialogResult.OK ? FileSystemPath.TryParse(dialog.SelectedPath) : null;
    }

    private static FileSystemPath Show(FileDialog dialog, string title, ChooseFileType[] fileTypes, FileSystemPath initialDirectory)
    {
      using (dialog)
      {
        dialog.Title = title;
        dialog.InitialDirectory = initialDirectory?.FullPath ?? "";
        dialog.Filter = string.Join("|", (fileTypes ?? new ChooseFileType[0]).Select(t =>
          t.Name + "|" + string.Join(";", t.Extensions.Select(e => "*." + e))));
        return dialog.ShowDialog() == DialogResult.OK ? FileSystemPath.TryParse(dialog.FileName) : null;
      }
    }
  }
}
