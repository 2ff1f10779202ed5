/*
 * Tree colours. Three follow the current system palette; two are fixed light tints.
 */
using System.Drawing;

namespace JetBrains.dotTrace.UI
{
  /// <summary>
  /// The colours of the profiler's trees.
  /// </summary>
  public static class DotTraceColorTable
  {
    public static Color TreeViewRowBackColor => SystemColors.Window;
    public static Color TreeSelectedBackColor => SystemColors.Highlight;
    public static Color TreeSelectedUnfocusedBackColor => SystemColors.ControlLight;
    /// <summary>
    /// A fixed RGB value, so it does not change with the system theme.
    /// </summary>
    public static Color TreeViewChildOfFocusedNodeColor => Color.FromArgb(240, 244, 250);
    public static Color SearchHighlightBackColor => Color.FromArgb(255, 240, 160);
  }
}
