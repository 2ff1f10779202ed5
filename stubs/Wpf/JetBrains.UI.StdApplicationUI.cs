// Stand-in for the maker's standard application UI: the Win32 window behind the main window.
using System.Windows.Forms;
using JetBrains.Application.StdApplicationUI;

namespace JetBrains.UI.StdApplicationUI
{
  public static class IMainWindowWin32Ex
  {
    /// <summary>
    /// Null when there is no main window or it has no Win32 window.
    /// </summary>
    public static IWin32Window TryGetActiveWin32Window(IMainWindow mainWindow) => mainWindow as IWin32Window;

    public static IWin32Window TryGetPrimaryWin32Window(this IMainWindow mainWindow) => mainWindow as IWin32Window;

    public static System.IntPtr TryGetPrimaryWin32WindowHandle(this IMainWindow mainWindow) =>
      (mainWindow as IWin32Window)?.Handle ?? System.IntPtr.Zero;
  }
}
