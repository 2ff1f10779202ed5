// Stand-in for the maker's Win32 helpers: the word halves of a message parameter.
using System;

namespace JetBrains.Interop.WinApi
{
  public static class Macros
  {
    public static ushort LOWORD(IntPtr value) => (ushort) ((long) value & 0xFFFF);

    public static ushort HIWORD(IntPtr value) => (ushort) (((long) value >> 16) & 0xFFFF);
  }
}
