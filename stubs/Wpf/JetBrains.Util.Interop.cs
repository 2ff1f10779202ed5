// Stand-in for the maker's point conversions between WinForms pixels and WPF units.
using JetBrains.Util.Media;

namespace JetBrains.Util.Interop
{
  public static class AvalonPointEx
  {
    /// <summary>
    /// A pixel point as a WPF point at 96 dots per inch, where one unit is one pixel.
    /// </summary>
    public static System.Windows.Point ToAvalonPoint96(this System.Drawing.Point point) => new System.Windows.Point(point.X, point.Y);

    public static JetPoint ToJetPoint(this System.Windows.Point point) => new JetPoint(point.X, point.Y);
  }
}
