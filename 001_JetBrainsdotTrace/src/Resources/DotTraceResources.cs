using System.IO;

namespace JetBrains.dotTrace.resources
{
  /// <summary>
  /// The viewer's art; each image is a blank placeholder.
  /// </summary>
  internal static class DotTraceClipart
  {
    public static Stream ProductIcon => Blank;
    public static Stream EapProductAboutBox => Blank;
    public static Stream EapProductAboutBoxHighDpi => Blank;
    public static Stream RtmProductAboutBox => Blank;
    public static Stream RtmProductAboutBoxHighDpi => Blank;

    private static Stream Blank => new MemoryStream(new byte[0]);
  }

  /// <summary>
  /// The window layouts by state; each is the plainest placeholder that names its state.
  /// </summary>
  internal static class DotTraceResources
  {
    public const string Empty = "<Layout State=\"Empty\" />";
    public const string SnapshotOpened = "<Layout State=\"SnapshotOpened\" />";
    public const string InvalidSnapshot = "<Layout State=\"InvalidSnapshot\" />";
  }
}
