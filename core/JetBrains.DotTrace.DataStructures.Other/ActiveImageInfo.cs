using System.Drawing;

namespace JetBrains.DotTrace.DataStructures.Other
{
  /// <summary>
  /// The images of a clickable image in its normal, hot and pressed states.
  /// </summary>
  public sealed class ActiveImageInfo
  {
    public ActiveImageInfo(Image normal, Image hot, Image pressed)
    {
      Normal = normal;
      Hot = hot;
      Pressed = pressed;
    }

    public Image Normal { get; }
    public Image Hot { get; }
    public Image Pressed { get; }
  }
}
