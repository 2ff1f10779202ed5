// Stand-in for the maker's UI settings: the stored position and size of a window.
using System.Drawing;

namespace JetBrains.UI.Settings
{
  /// <summary>
  /// An empty size means none was saved.
  /// </summary>
  public struct OwnedDialogPosition
  {
    public Point Location;
    public Size Size;
  }
}
