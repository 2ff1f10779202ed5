// Stand-in for the maker's image holders: icons and splash images read from resource streams.
using System.IO;

namespace JetBrains.Util.Media.Imaging
{
  public sealed class ByteArrayIconGroup
  {
    private ByteArrayIconGroup(byte[] data) { Data = data; }

    public byte[] Data { get; }

    public static ByteArrayIconGroup ReadFromStream(Stream stream)
    {
      using (var memory = new MemoryStream())
      {
        stream?.CopyTo(memory);
        return new ByteArrayIconGroup(memory.ToArray());
      }
    }
  }

  /// <summary>
  /// A splash or about-box image at normal and high resolution; nothing here shows it.
  /// </summary>
  public sealed class RasterDeviceImages
  {
    public static RasterDeviceImages FromTwoResx(Stream normal, Stream highDpi) => new RasterDeviceImages();
  }
}
