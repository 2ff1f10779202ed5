// Stand-in for the maker's Win32 interop library: the user32 functions the windows call and the
// word halves of a message parameter.
using System;
using System.Runtime.InteropServices;

namespace JetBrains.Interop.WinApi
{
  /// <summary>
  /// Holds three of the Win32 SetWindowPos flags, with their Win32 values; Win32 also defines
  /// others, such as SWP_NOSIZE.
  /// </summary>
  [Flags]
  public enum SetWindowPosFlags : uint
  {
    SWP_NOZORDER = 0x0004,
    SWP_NOACTIVATE = 0x0010,
    SWP_NOOWNERZORDER = 0x0200
  }

  public enum DialogBoxCommandId
  {
    IDOK = 1,
    IDCANCEL = 2,
    IDYES = 6,
    IDNO = 7
  }

  /// <summary>
  /// Holds only two Win32 window messages, with their Win32 values; Win32 defines many more.
  /// </summary>
  public enum WindowsMessage : uint
  {
    KEYDOWN = 0x0100,
    SYSKEYDOWN = 0x0104
  }

  [StructLayout(LayoutKind.Sequential)]
  public struct POINT
  {
    public int X;
    public int Y;
  }

  public static unsafe class User32Dll
  {
    public static class Helpers
    {
      public static int GetWindowProcessId(IntPtr hwnd)
      {
        GetWindowThreadProcessId(hwnd, out var processId);
        return (int) processId;
      }

      public static POINT GetCursorInfo()
      {
        GetCursorPos(out var point);
        return point;
      }
    }

    [DllImport("user32.dll")]
    private static extern uint GetWindowThreadProcessId(IntPtr hWnd, out uint processId);

    [DllImport("user32.dll")]
    private static extern bool GetCursorPos(out POINT point);

    [DllImport("user32.dll")]
    public static extern IntPtr WindowFromPoint(POINT point);

    [DllImport("user32.dll", CharSet = CharSet.Unicode)]
    public static extern uint RegisterWindowMessageW(string lpString);

    [DllImport("user32.dll")]
    public static extern int SetWindowPos(void* hWnd, void* hWndInsertAfter, int x, int y, int cx, int cy, uint uFlags);

    [DllImport("user32.dll")]
    public static extern IntPtr SendMessageW(void* hWnd, uint msg, IntPtr wParam, IntPtr lParam);

    [DllImport("user32.dll")]
    public static extern int DestroyIcon(void* hIcon);
  }

  public static class Macros
  {
    public static ushort LOWORD(IntPtr value) => (ushort) ((long) value & 0xFFFF);

    public static ushort HIWORD(IntPtr value) => (ushort) (((long) value >> 16) & 0xFFFF);
  }
}
