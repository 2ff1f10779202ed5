using System.IO;
using System.Linq;
using JetBrains.Application.Progress;
using JetBrains.Common.Util.Snapshot;
using JetBrains.Profiler.Snapshot.Interface;
using JetBrains.Profiler.Snapshot.Legacy;
using JetBrains.Profiler.Snapshot.Performance.Sections;
using JetBrains.Profiler.Snapshot.Storage;
using JetBrains.Util;

namespace JetBrains.dotTrace.SnapshotConvertorLib
{
  /// <summary>
  /// Converts a snapshot of an older profiler: its call tree is read in the version it was written
  /// in and written in the current one; the other sections are copied.
  /// </summary>
  public class ConvertorSnapshotLoader
  {
    public void Load(FileSystemPath source, FileSystemPath target, IProgressIndicator progress)
    {
      using (var snapshot = SnapshotUtil.Open(source, FileShare.Read | FileShare.Delete, StreamType.UserStream))
      using (var writer = SnapshotUtil.Create(target, snapshot.Magic))
      {
        progress.Start(snapshot.Sections.Count);
        foreach (var section in snapshot.Sections)
        {
          if (section.Type == ExecutionSectionType.CallTree)
          {
            var nodes = new CallTreeSection(section, (CallTreeSectionAvailableVersions) section.Version).Nodes.ToList();
            writer.AddSection(section.Type, (int) CallTreeSection.CurrentVersion, w => CallTreeSection.Write(w, nodes));
          }
          else
          {
            var bytes = File.ReadAllBytes(section.Part.FullPath);
            writer.AddSection(section.Type, section.Version, w => w.Write(bytes));
          }
          progress.Advance();
        }
      }
    }
  }
}
