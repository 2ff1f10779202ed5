/*
 * Represents an opened snapshot: the index file, its magic and the sections listed in it, filled
 * through the internal Add as the index is read. Each SnapshotSection pairs a section type and
 * version with its part file. Every call to OpenReader opens a new reader on that file, and the
 * caller disposes it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using JetBrains.Profiler.Snapshot.Interface;
using JetBrains.Util;

namespace JetBrains.Profiler.Snapshot.Storage.Sections
{
  /// <summary>
  /// An opened snapshot: its magic and its sections.
  /// </summary>
  public sealed class StorageSnapshot : IDisposable
  {
    private readonly List<SnapshotSection> mySections = new List<SnapshotSection>();

    public StorageSnapshot(FileSystemPath indexFile, uint magic)
    {
      IndexFile = indexFile;
      Magic = magic;
    }

    public FileSystemPath IndexFile { get; }
    public uint Magic { get; }
    public IReadOnlyList<SnapshotSection> Sections => mySections;

    /// <summary>
    /// The sections as an array.
    /// </summary>
    public SnapshotSection[] Groups => mySections.ToArray();

    internal void Add(SnapshotSection section) => mySections.Add(section);

    public void Dispose()
    {
    }
  }

  public sealed class SnapshotSection
  {
    public SnapshotSection(int type, int version, FileSystemPath part)
    {
      // The stored integer is cast without a check, so a type number outside the enum stays as an
      // unnamed value.
      Type = (ExecutionSectionType) type;
      Version = version;
      Part = part;
    }

    public ExecutionSectionType Type { get; }
    public int Version { get; }
    public FileSystemPath Part { get; }

    public BinaryReader OpenReader() => new BinaryReader(File.OpenRead(Part.FullPath));
  }
}
