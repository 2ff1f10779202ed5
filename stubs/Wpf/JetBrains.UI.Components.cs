// Stand-in for the maker's UI components: windows behind Win32 handles, and the absent main window.
using System;
using System.Windows;
using System.Windows.Interop;
using JetBrains.Application.StdApplicationUI;
using JetBrains.Lifetimes;

namespace JetBrains.UI.Components
{
  public static class WindowUtil
  {
    public static unsafe Window TryGetWpfWindow(void* hwnd) =>
      hwnd == null ? null : HwndSource.FromHwnd((IntPtr) hwnd)?.RootVisual as Window;
  }

  /// <summary>
  /// Stands for a main window where there is none.
  /// </summary>
  public sealed class NullMainWindow : IMainWindow
  {
    public NullMainWindow(Lifetime lifetime)
    {
    }
  }
}
