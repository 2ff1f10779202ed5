/*
 * Clickable image inside a node, with up to four pictures for its states and an optional rich-text
 * tooltip. Its hot, pressed and selected flags are internal and are toggled by the node's mouse
 * handling, which calls RaiseClick when a press and a release land on it.
 */
using System;
using System.Drawing;
using JetBrains.DotTrace.DataStructures.Other;
using JetBrains.UI.RichText;
using JetBrains.Util.RichText;

namespace JetBrains.dotTrace.TreeControl
{
  public class ActiveImage
  {
    public readonly Image NormalImage;
    public readonly Image PressedImage;
    public readonly Image HotImage;
    public readonly Image SelectedImage;
    public readonly RichText ToolTip;

    internal bool IsHot { get; set; }
    internal bool IsPressed { get; set; }
    internal bool IsSelected { get; set; }

    public event EventHandler Click;

    /// <summary>
    /// Raises Click with empty arguments and does nothing when no handler is attached.
    /// </summary>
    internal void RaiseClick()
    {
      if (Click != null)
      {
        Click(this, EventArgs.Empty);
      }
    }

    /// <summary>
    /// Every constructor except the one taking ActiveImageInfo chains to the five-argument
    /// constructor, which rejects a null normal image.
    /// </summary>
    public ActiveImage(Image normal, RichText toolTip = null)
      : this(normal, null, null, toolTip)
    {
    }

    public ActiveImage(Image normal)
      : this(normal, null, null)
    {
    }

    public ActiveImage(Image normal, Image pressed)
      : this(normal, pressed, null)
    {
    }

    public ActiveImage(Image normal, Image pressed, Image hot)
      : this(normal, pressed, hot, null)
    {
    }

    public ActiveImage(Image normal, Image pressed, Image hot, RichText toolTip)
      : this(normal, pressed, hot, null, toolTip)
    {
    }

    public ActiveImage(Image normal, Image pressed, Image hot, Image selected, RichText toolTip)
    {
      if (normal == null)
        throw new ArgumentNullException("normal", "Normal image cannot be NULL");

      NormalImage = normal;
      PressedImage = pressed;
      HotImage = hot;
      SelectedImage = selected;
      ToolTip = toolTip;
    }

    public ActiveImage(ActiveImageInfo info, RichText toolTip)
    {
      NormalImage = info.Normal;
      HotImage = info.Hot;
      PressedImage = info.Pressed;
      ToolTip = toolTip;
    }
  }
}
