/*
 * Writes a snapshot as part files plus an index. AddSection creates the next part file beside the
 * index, named by SnapshotUtil.PartName from the current section count. It lets the caller write
 * into that file, then records the type, version and part name. Dispose writes the index: the
 * magic, the count and one entry per section.
 */
using System;
using System.Collections.Generic;
using System.IO;
using JetBrains.Profiler.Snapshot.Interface;
using JetBrains.Util;

namespace JetBrains.Profiler.Snapshot.Storage.Impl
{
  /// <summary>
  /// Writes each section to its part file at once and the index file when disposed.
  /// </summary>
  public sealed class SnapshotWriter : IDisposable
  {
    private readonly FileSystemPath myIndexFile;
    private readonly uint myMagic;
    private readonly List<Tuple<ExecutionSectionType, int, string>> mySections = new List<Tuple<ExecutionSectionType, int, string>>();

    public SnapshotWriter(FileSystemPath indexFile, uint magic)
    {
      myIndexFile = indexFile;
      myMagic = magic;
    }

    public void AddSection(ExecutionSectionType type, int version, Action<BinaryWriter> write)
    {
      var part = SnapshotUtil.PartName(myIndexFile, mySections.Count);
      using (var writer = new BinaryWriter(File.Create(myIndexFile.Parent.Combine(part).FullPath)))
        write(writer);
      // The entry is recorded only after the part is written. A failing write callback therefore
      // leaves no entry, and the next section reuses its number.
      mySections.Add(Tuple.Create(type, version, part));
    }

    public void Dispose()
    {
      using (var writer = new BinaryWriter(File.Create(myIndexFile.FullPath)))
      {
        writer.Write(myMagic);
        writer.Write(mySections.Count);
        foreach (var section in mySections)
        {
          writer.Write((int) section.Item1);
          writer.Write(section.Item2);
          writer.Write(section.Item3);
        }
      }
    }
  }
}
