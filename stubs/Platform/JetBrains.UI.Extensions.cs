// Stand-in for the maker's graphics extensions: the resolution of a drawing surface.
using JetBrains.UI.Utils;
using JetBrains.Util.NetFX.Interop.GraphicsContainers;

namespace JetBrains.UI.Extensions
{
  public static class GraphicsEx
  {
    public static DpiResolution Dpi(IGraphicsContainer gc) => new DpiResolution(gc.Graphics.DpiX, gc.Graphics.DpiY);
  }

  /// <summary>
  /// Named by the tree control's files as an alias; they call none of its members.
  /// </summary>
  public static class GraphicsExRuntime
  {
  }
}
