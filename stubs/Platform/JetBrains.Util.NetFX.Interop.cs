// Stand-in for the maker's conversions between the platform's points and System.Drawing ones.
using System.Drawing;
using JetBrains.Util.Media;

namespace JetBrains.Util.NetFX.Interop
{
  public static class AvalonAndWinFormsInterop
  {
    public static Point ToWinFormsPoint(this JetPhysicalPoint point) => new Point(point.X, point.Y);

    public static JetPhysicalPoint ToJetPhysicalPoint(Point point) => new JetPhysicalPoint(point.X, point.Y);

    public static JetPhysicalSize ToJetPhysicalSize(Size size) => new JetPhysicalSize(size.Width, size.Height);

    public static JetPhysicalRect ToJetPhysicalRect(Rectangle rect) => new JetPhysicalRect(rect.Left, rect.Top, rect.Width, rect.Height);
  }
}
