using System.Threading.Tasks;

namespace JetBrains.Profiler.Home.Presentation.Common.Controls.Dialogs
{
  /// <summary>
  /// The text-edit dialog and the file and folder pickers of the home screens; the owner is the
  /// window to show them over, or null.
  /// </summary>
  public interface IDialogService
  {
    Task<string> ShowOpenFileDialog(object owner = null, OpenFileDialogOptions options = null);
    Task<string> ShowOpenFolderDialog(object owner = null, OpenFolderDialogOptions options = null);
    Task<TextEditDialogResult> ShowTextEditDialog(string text, object owner = null, DialogOptions options = null);
  }
}
