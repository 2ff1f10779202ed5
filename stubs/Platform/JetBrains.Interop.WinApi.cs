// Stand-in for the maker's Win32 interop library: the user32 functions the windows call.
using System;
using System.Runtime.InteropServices;

namespace JetBrains.Interop.WinApi
{
  [Flags]
  public enum SetWindowPosFlags : uint
  {
    SWP_NOZORDER = 0x0004,
    SWP_NOACTIVATE = 0x0010,
    SWP_NOOWNERZORDER = 0x0200
  }

  public static unsafe class User32Dll
  {
    [DllImport("user32.dll", CharSet = CharSet.Unicode)]
    public static extern uint RegisterWindowMessageW(string lpString);

    [DllImport("user32.dll")]
    public static extern int SetWindowPos(void* hWnd, void* hWndInsertAfter, int x, int y, int cx, int cy, uint uFlags);

    [DllImport("user32.dll")]
    public static extern IntPtr SendMessageW(void* hWnd, uint msg, IntPtr wParam, IntPtr lParam);

    [DllImport("user32.dll")]
    public static extern int DestroyIcon(void* hIcon);
  }
}
