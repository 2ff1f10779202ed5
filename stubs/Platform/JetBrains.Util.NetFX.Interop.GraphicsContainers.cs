// Stand-in for the maker's graphics containers: a System.Drawing surface that is released with the
// container.
using System;
using System.Drawing;

namespace JetBrains.Util.NetFX.Interop.GraphicsContainers
{
  public interface IGraphicsContainer : IDisposable
  {
    Graphics Graphics { get; }
  }
}
