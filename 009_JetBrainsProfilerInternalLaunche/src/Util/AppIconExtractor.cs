/*
 * Gets the shell icon associated with a file path as a frozen WPF ImageSource, returning null when
 * the path is unsuitable or any step fails.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Interop;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using JetBrains.Util;

namespace JetBrains.Profiler.InternalLauncher.Util {
  internal static class AppIconExtractor {

    public static ImageSource GetAppIcon(FileSystemPath appPath) {
      try {
        // Empty, UNC, relative or missing paths are rejected before any icon extraction is
        // attempted.
        if (appPath.IsEmpty
          || appPath.IsUnc
          || !appPath.IsAbsolute
          || !appPath.ExistsFile
        )
          return null;

        var icon = Icon.ExtractAssociatedIcon(appPath.FullPath);
        if (icon == null)
          return null;
        
        IntPtr hBitmap;
        using (icon)
        using (var bitmap = icon.ToBitmap())
          hBitmap = bitmap.GetHbitmap();
        BitmapSource result;
        try {
          result = Imaging.CreateBitmapSourceFromHBitmap(
            hBitmap, IntPtr.Zero, Int32Rect.Empty,
            BitmapSizeOptions.FromEmptyOptions());
        } finally {
          // GetHbitmap creates a GDI bitmap that must be deleted explicitly, and the finally
          // releases it even when the conversion throws.
          DeleteObject(hBitmap);
        }
        // Freezing makes the image read-only and usable from threads other than the one that
        // created it.
        result.Freeze();
        return result;
      } catch {
        return null;
      }
    }

    [DllImport("gdi32")]
    private static extern int DeleteObject(IntPtr hObject);
  }
}
