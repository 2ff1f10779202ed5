using System.IO;
using JetBrains.Profiler.Snapshot.Storage;
using JetBrains.Util;

namespace JetBrains.DotTrace.Features.Util
{
  public static class SnapshotFormatHelpers
  {
    /// <summary>
    /// The file starts with the timeline snapshots' magic; a file that cannot be read is none.
    /// </summary>
    public static bool IsTimelineSnapshot(FileSystemPath indexFile)
    {
      try
      {
        using (var reader = new BinaryReader(File.OpenRead(indexFile.FullPath)))
          return reader.BaseStream.Length >= 4 && reader.ReadUInt32() == SnapshotUtil.TimelineMagic;
      }
      catch (IOException)
      {
        return false;
      }
      catch (System.UnauthorizedAccessException)
      {
        return false;
      }
    }
  }
}
