// Stand-in for the maker's standard application UI: the owner window of a dialog, and a folder
// picker shown over it.
using System.Windows.Forms;
using JetBrains.Application.StdApplicationUI;
using JetBrains.Application.UI.Controls.FileSystem;
using JetBrains.Util;

namespace JetBrains.UI.StdApplicationUI
{
  public sealed class WindowsWindowOwner
  {
    public WindowsWindowOwner(object owner, IWin32Window window)
    {
    }
  }

  public static class WindowsWindowOwnerEx
  {
    /// <summary>
    /// Null when there is no main window or it has no Win32 window.
    /// </summary>
    public static IWin32Window TryGetActiveWin32Window(this IMainWindow mainWindow) => mainWindow as IWin32Window;

    /// <summary>
    /// The pickers of the stand-in have no owner window, so the owner is not passed on.
    /// </summary>
    public static FileSystemPath BrowseForFolder(this ICommonFileDialogs dialogs, string title, FileSystemPath initialDirectory, WindowsWindowOwner owner) =>
      dialogs.BrowseForFolder(title, initialDirectory, (string) null);
  }
}
