using System;
using System.IO;
using JetBrains.Application.Progress;
using JetBrains.Common.Util.Snapshot;
using JetBrains.dotTrace.Snapshot.Performance.Section;
using JetBrains.Profiler.Snapshot.Common;
using JetBrains.Profiler.Snapshot.Interface;
using JetBrains.Profiler.Snapshot.Legacy;
using JetBrains.Profiler.Snapshot.Performance.Sections;
using JetBrains.Profiler.Snapshot.Storage;
using JetBrains.Profiler.Snapshot.Storage.Impl;
using JetBrains.Util;
using Xunit;

namespace Tests.Core
{
  public class SnapshotStorageTests : IDisposable
  {
    private readonly FileSystemPath myIndex =
      FileSystemPath.Parse(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"), "s.dtp"));

    public SnapshotStorageTests() => Directory.CreateDirectory(myIndex.Parent.FullPath);

    public void Dispose() => Directory.Delete(myIndex.Parent.FullPath, true);

    private sealed class CallTreeReader : SnapshotReader
    {
      public CallTreeSection Read(FileSystemPath index, uint magic)
      {
        CallTreeSection tree = null;
        using (var snapshot = SnapshotUtil.Open(index, FileShare.Read, StreamType.UserStream))
          ReadSnapshot(snapshot, magic, NullProgressIndicator.Create(), section =>
          {
            if (section.Type == ExecutionSectionType.CallTree)
              tree = new CallTreeSection(section, CallTreeSectionAvailableVersions.CallTree_CustomParts);
            return true;
          });
        return tree;
      }
    }

    private void Write(uint magic, CallTreeSectionAvailableVersions version)
    {
      using (var writer = SnapshotUtil.Create(myIndex, magic))
        writer.AddSection(ExecutionSectionType.CallTree, (int) version, w => CallTreeSection.Write(w,
          new[] {new CallTreeRecord(-1, "app", 2000, 1), new CallTreeRecord(0, "Thread 1 (main)", 1500, 1)}));
    }

    [Fact]
    public void SectionsAreReadBackFromTheirParts()
    {
      Write(SnapshotUtil.PerformanceMagic, CallTreeSection.CurrentVersion);

      var tree = new CallTreeReader().Read(myIndex, SnapshotUtil.PerformanceMagic);

      Assert.True(File.Exists(myIndex.FullPath + ".0000"));
      Assert.Equal(new[] {"app", "Thread 1 (main)"}, tree.Nodes.ConvertAll(n => n.Name));
      Assert.Equal(0, tree.Nodes[1].Parent);
      Assert.Equal(1500, tree.Nodes[1].TimeMicroseconds);
    }

    [Fact]
    public void ReadingRefusesOtherKindsVersionsAndMissingParts()
    {
      Write(SnapshotUtil.TimelineMagic, CallTreeSection.CurrentVersion);
      Assert.Throws<UnsupportedFormatException>(() => new CallTreeReader().Read(myIndex, SnapshotUtil.PerformanceMagic));

      Write(SnapshotUtil.PerformanceMagic, CallTreeSectionAvailableVersions.CallTree_Plain);
      Assert.Throws<VersionMismatchException>(() => new CallTreeReader().Read(myIndex, SnapshotUtil.PerformanceMagic));

      File.Delete(myIndex.FullPath + ".0000");
      Assert.Throws<MultiFileSnapshotStorageException>(() => new CallTreeReader().Read(myIndex, SnapshotUtil.PerformanceMagic));

      File.WriteAllText(myIndex.FullPath, "plain text");
      Assert.Throws<UnsupportedFormatException>(() => SnapshotUtil.Open(myIndex, FileShare.Read, StreamType.UserStream));
    }
  }
}
