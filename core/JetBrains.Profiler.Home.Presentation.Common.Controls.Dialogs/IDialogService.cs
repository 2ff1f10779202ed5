using System.Threading.Tasks;
using JetBrains.Common.Util.DataPipes;
using JetBrains.Lifetimes;

namespace JetBrains.Profiler.Home.Presentation.Common.Controls.Dialogs
{
  /// <summary>
  /// Message, content, wizard and text-edit dialogs and the file and folder pickers of the home
  /// screens; the owner is the window to show them over, or null.
  /// </summary>
  public interface IDialogService
  {
    Task<bool> ShowMessageDialog(string message, string caption, MessageBoxOptions options, object owner = null);
    Task<ContentDialogResult<TContent>> ShowContentDialog<TContent>(TContent content, object owner = null, DialogOptions options = null) where TContent : class;
    Task<ContentDialogResult<TContent>> ShowContentDialogOptional<TContent>(TContent content, IDataController<bool> alwaysShow, string alwaysShowText,
      object ownerWindow = null, DialogOptions options = null) where TContent : class;
    Task<string> ShowSaveFileDialog(object owner = null, SaveFileDialogOptions options = null);
    Task<string> ShowOpenFileDialog(object owner = null, OpenFileDialogOptions options = null);
    Task<string> ShowOpenFolderDialog(object owner = null, OpenFolderDialogOptions options = null);
    Task<bool> ShowWizardDialog(Lifetime lifetime, IWizardPage[] pages, object owner = null, WizardOptions options = null);
    Task<TextEditDialogResult> ShowTextEditDialog(string text, object owner = null, DialogOptions options = null);
  }
}
