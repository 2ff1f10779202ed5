// Stand-in for the maker's graphics containers: the drawing surface of a WinForms control.
using System.Drawing;
using System.Windows.Forms;

namespace JetBrains.Util.NetFX.Interop.GraphicsContainers
{
  public static class GraphicsContainers
  {
    public static IGraphicsContainer FromControl(Control control) => new Container(control.CreateGraphics(), true);

    /// <summary>
    /// Uses the given graphics (which the caller keeps), or the control's when there is none.
    /// </summary>
    public static IGraphicsContainer FromGraphicsOrControl(Graphics graphics, Control control) =>
      graphics != null ? new Container(graphics, false) : FromControl(control);

    private sealed class Container : IGraphicsContainer
    {
      private readonly bool myOwns;

      public Container(Graphics graphics, bool owns)
      {
        Graphics = graphics;
        myOwns = owns;
      }

      public Graphics Graphics { get; }

      public void Dispose()
      {
        if (myOwns) Graphics.Dispose();
      }
    }
  }
}
