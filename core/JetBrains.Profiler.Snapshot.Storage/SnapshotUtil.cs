using System;
using System.IO;
using JetBrains.Application.Progress;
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

    /// <summary>
    /// The bytes of the index file and of the part files that exist.
    /// </summary>
    public static long GetLength(IProgressIndicator progress, FileSystemPath indexFile)
    {
      using (var snapshot = Open(indexFile, FileShare.Read | FileShare.Delete, StreamType.UserStream))
      {
        var length = new FileInfo(indexFile.FullPath).Length;
        foreach (var section in snapshot.Sections)
          if (section.Part.ExistsFile) length += new FileInfo(section.Part.FullPath).Length;
        return length;
      }
    }

    /// <summary>
    /// Deletes the index file and, when asked, the part files it names.
    /// </summary>
    public static void Delete(IProgressIndicator progress, FileSystemPath indexFile, bool withParts)
    {
      if (withParts)
        using (var snapshot = Open(indexFile, FileShare.Read | FileShare.Delete, StreamType.UserStream))
          foreach (var section in snapshot.Sections)
            File.Delete(section.Part.FullPath);
      File.Delete(indexFile.FullPath);
    }

    /// <summary>
    /// Writes a copy of the snapshot at the target, with part files named after the target.
    /// </summary>
    public static void Copy(IProgressIndicator progress, FileSystemPath indexFile, FileSystemPath target)
    {
      using (var snapshot = Open(indexFile, FileShare.Read | FileShare.Delete, StreamType.UserStream))
      using (var writer = Create(target, snapshot.Magic))
      {
        progress.Start(snapshot.Sections.Count);
        foreach (var section in snapshot.Sections)
        {
          var bytes = File.ReadAllBytes(section.Part.FullPath);
          writer.AddSection(section.Type, section.Version, w => w.Write(bytes));
          progress.Advance();
        }
      }
    }
  }

  /// <summary>
  /// A part file of a snapshot is missing.
  /// </summary>
  public class MultiFileSnapshotStorageException : Exception
  {
    public MultiFileSnapshotStorageException(string message) : base(message) { }
  }
}
