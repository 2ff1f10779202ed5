using System;
using JetBrains.Application.Progress;
using JetBrains.Profiler.Snapshot.Common;
using JetBrains.Profiler.Snapshot.Storage.Sections;

namespace JetBrains.Profiler.Snapshot.Storage.Impl
{
  public class SnapshotReader
  {
    /// <summary>
    /// Hands each section to <paramref name="onSection"/> until it returns false; a snapshot of
    /// another kind than <paramref name="magic"/> is refused.
    /// </summary>
    protected void ReadSnapshot(StorageSnapshot snapshot, uint magic, IProgressIndicator progress,
      Func<SnapshotSection, bool> onSection)
    {
      if (snapshot.Magic != magic)
        throw new UnsupportedFormatException($"'{snapshot.IndexFile.Name}' is a snapshot of another kind");
      progress.Start(snapshot.Sections.Count);
      foreach (var section in snapshot.Sections)
      {
        if (!section.Part.ExistsFile)
          throw new Storage.MultiFileSnapshotStorageException($"The snapshot part '{section.Part.Name}' is missing");
        if (!onSection(section)) return;
        progress.Advance();
      }
    }
  }
}
