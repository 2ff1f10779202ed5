// Stand-in for the maker's control events: a context menu asked for at a point.
using System;
using System.Drawing;

namespace JetBrains.Application.UI.Controls
{
  public enum MenuItemStyle
  {
    None,
    Enabled,
    Pale
  }

  /// <summary>
  /// An item of a popup menu: text, icon and what clicking it does.
  /// </summary>
  public sealed class SimpleMenuItem
  {
    public SimpleMenuItem(string text, JetBrains.UI.Icons.IconId icon, Action clicked)
    {
      Text = text;
      Clicked = clicked;
    }

    public string Text { get; }
    public Action Clicked { get; }
    public MenuItemStyle Style { get; set; } = MenuItemStyle.Enabled;
    public string Tooltip { get; set; }
    public bool IsSeparator { get; private set; }

    public static SimpleMenuItem CreateSeparator() => new SimpleMenuItem("", null, () => { }) {IsSeparator = true, Style = MenuItemStyle.None};
  }

  [Flags]
  public enum KeyboardAccelerationFlags
  {
    None = 0,
    Mnemonics = 1
  }

  /// <summary>
  /// The caption of a control that is no window of its own.
  /// </summary>
  public sealed class WindowlessControlAutomation
  {
    public static WindowlessControlAutomation Create(string text) => new WindowlessControlAutomation();
  }

  public class ContextMenuEventArgs : EventArgs
  {
    public ContextMenuEventArgs(Point location, bool byMouse)
    {
      Location = location;
    }

    public Point Location { get; }
  }
}
