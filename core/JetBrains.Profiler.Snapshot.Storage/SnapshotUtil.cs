using System;
using System.IO;
using JetBrains.Common.Util.Snapshot;
using JetBrains.Profiler.Snapshot.Common;
using JetBrains.Profiler.Snapshot.Storage.Impl;
using JetBrains.Profiler.Snapshot.Storage.Sections;
using JetBrains.Util;

namespace JetBrains.Profiler.Snapshot.Storage
{
  /// <summary>
  /// A snapshot is an index file (magic, then the table of sections) and one part file a section,
  /// named after the index file with the section's number appended.
  /// </summary>
  public static class SnapshotUtil
  {
    public const uint PerformanceMagic = 0x46505444;
    public const uint TimelineMagic = 0x4D455445;

    /// <summary>
    /// Reads the section table; a file that starts with no known magic is no snapshot.
    /// </summary>
    public static StorageSnapshot Open(FileSystemPath indexFile, FileShare share, StreamType streamType)
    {
      using (var reader = new BinaryReader(new FileStream(indexFile.FullPath, FileMode.Open, FileAccess.Read, share)))
      {
        var magic = reader.ReadUInt32();
        if (magic != PerformanceMagic && magic != TimelineMagic)
          throw new UnsupportedFormatException($"'{indexFile.Name}' is not a snapshot");
        var count = reader.ReadInt32();
        if (count < 0) throw new IOException($"'{indexFile.Name}' has a broken section table");
        var snapshot = new StorageSnapshot(indexFile, magic);
        for (var i = 0; i < count; i++)
        {
          var type = reader.ReadInt32();
          var version = reader.ReadInt32();
          snapshot.Add(new SnapshotSection(type, version, indexFile.Parent.Combine(reader.ReadString())));
        }
        return snapshot;
      }
    }

    public static SnapshotWriter Create(FileSystemPath indexFile, uint magic) => new SnapshotWriter(indexFile, magic);

    public static string PartName(FileSystemPath indexFile, int number) => $"{indexFile.Name}.{number:D4}";
  }

  /// <summary>
  /// A part file of a snapshot is missing.
  /// </summary>
  public class MultiFileSnapshotStorageException : Exception
  {
    public MultiFileSnapshotStorageException(string message) : base(message) { }
  }
}
