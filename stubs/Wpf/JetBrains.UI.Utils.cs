// Stand-in for the maker's DPI helpers: the resolution of a WinForms control and the one the
// process started with.
using System.Windows.Forms;

namespace JetBrains.UI.Utils
{
  public static class Helpers
  {
    /// <summary>
    /// Draws on the window at the given place; the window's own background shows where nothing is drawn.
    /// </summary>
    public static void ShowLayered(System.IntPtr handle, JetBrains.Util.Media.JetPhysicalRect rect, System.Action<System.Drawing.Graphics> paint)
    {
      using (var graphics = System.Drawing.Graphics.FromHwnd(handle))
        paint(graphics);
    }
  }

  public static class DpiResolutions
  {
    public static DpiResolution FromWindowsFormsControl(Control control)
    {
      using (var graphics = control.CreateGraphics())
        return new DpiResolution(graphics.DpiX, graphics.DpiY);
    }
  }

  public static class DpiUtil
  {
    public static readonly DpiResolution BootTimeStaticDpi = ReadScreenDpi();

    private static DpiResolution ReadScreenDpi()
    {
      using (var graphics = System.Drawing.Graphics.FromHwnd(System.IntPtr.Zero))
        return new DpiResolution(graphics.DpiX, graphics.DpiY);
    }
  }
}
