// Stand-in for the maker's control events: a context menu asked for at a point.
using System;
using System.Drawing;

namespace JetBrains.Application.UI.Controls
{
  public class ContextMenuEventArgs : EventArgs
  {
    public ContextMenuEventArgs(Point location, bool byMouse)
    {
      Location = location;
      ByMouse = byMouse;
    }

    public Point Location { get; }
    public bool ByMouse { get; }
  }
}
