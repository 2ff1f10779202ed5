/*
 * Writes snapshot files through Viewer.WriteSnapshot, damaging some of them on purpose in Make,
 * and opens them through the command line or SnapshotOpener to check what the viewer does. Make
 * turns each ProbeResult into a file the probe should report as that kind, named after the kind
 * inside one per-test folder. Refused files are expected to produce exactly one entry in
 * viewer.Ui.Errors and no current snapshot. The theory's expected texts join two parts with '|'
 * and are matched as prefixes of that entry.
 */
using System;
using System.IO;
using System.Linq;
using JetBrains.Application.Environment;
using JetBrains.dotTrace.Snapshot.Performance.Section;
using JetBrains.dotTrace.SnapShotApi.Performance;
using JetBrains.dotTrace.Viewer.Impl;
using JetBrains.Profiler.Snapshot.Storage;
using JetBrains.Util;
using Xunit;
using ProbeResult = JetBrains.dotTrace.Viewer.Impl.ProbingSnapshotReader.ProbeResult;

namespace Tests.PerformanceViewer
{
  /// <summary>
  /// Opening snapshot files: the command line, the probe of each kind of file and what the opener
  /// does with its result.
  /// </summary>
  [Collection("Viewer")]
  public class SnapshotFileTests : IDisposable
  {
    private readonly string myFolder = Path.Combine(Path.GetTempPath(), "viewer-test-" + Guid.NewGuid().ToString("N"));

    public void Dispose()
    {
      // The folder exists only once something was written into it, so it is checked before
      // deleting.
      if (Directory.Exists(myFolder)) Directory.Delete(myFolder, true);
    }

    private string InFolder(string name) => Path.Combine(myFolder, name);

    /// <summary>
    /// A file of each kind the probe tells apart, made with the storage classes.
    /// </summary>
    private FileSystemPath Make(ProbeResult kind)
    {
      var path = InFolder(kind + ".dtp");
      switch (kind)
      {
        // A call tree version of 1 writes an older format than the current one, which is what
        // makes the probe report a mismatch.
        case ProbeResult.Mismatch:
          return Viewer.WriteSnapshot(path, callTreeVersion: 1);
        case ProbeResult.TimelineFormat:
          return Viewer.WriteSnapshot(path, SnapshotUtil.TimelineMagic);
        case ProbeResult.CancelReading:
          // This case writes the file directly rather than through WriteSnapshot, so it creates
          // the folder itself.
          Directory.CreateDirectory(myFolder);
          File.WriteAllText(path, "no snapshot");
          return FileSystemPath.Parse(path);
        case ProbeResult.NoAccess:
          // A folder with the snapshot's name takes the file's place and cannot be read as one.
          Directory.CreateDirectory(path);
          return FileSystemPath.Parse(path);
        case ProbeResult.CantRead:
          var index = Viewer.WriteSnapshot(path);
          // Keeps only the first 10 bytes of the index file.
          File.WriteAllBytes(index.FullPath, File.ReadAllBytes(index.FullPath).Take(10).ToArray());
          return index;
        case ProbeResult.MultifileNotFound:
          var multi = Viewer.WriteSnapshot(path);
          // Removes the part file named with the .0001 suffix next to the index.
          File.Delete(multi.FullPath + ".0001");
          return multi;
        default:
          return Viewer.WriteSnapshot(path);
      }
    }

    [Fact]
    public void TheCommandLineOpensItsSnapshotUnderTheGivenName()
    {
      var snapshot = Viewer.WriteSnapshot(InFolder("run.dtp"));
      using (var viewer = new Viewer(snapshot.FullPath, "/SnapshotName=First run", "/Reason=ext"))
      {
        // The command line is handled through queued work, so nothing is open until RunQueued.
        Assert.Null(viewer.Manager.CurrentSnapshot.Value);
        viewer.RunQueued();

        var opened = (PerformanceSnapshot) viewer.Manager.CurrentSnapshot.Value;
        Assert.Equal(snapshot, opened.IndexFile);
        Assert.Equal("First run", opened.PresentableName());
        Assert.Equal("app", opened.CallTree.Nodes[0].Name);
      }
    }

    [Fact]
    public void AnOlderSnapshotIsOpenedAsItsConvertedCopy()
    {
      using (var viewer = new Viewer())
      {
        var source = Make(ProbeResult.Mismatch);
        // Open writes a converted copy beside the source, with .Converted before the extension,
        // and opens that copy; the copy then probes as Continue.
        Assert.True(viewer.Shell.GetComponent<SnapshotOpener>().Open(source));

        var opened = (PerformanceSnapshot) viewer.Manager.CurrentSnapshot.Value;
        Assert.Equal(InFolder("Mismatch.Converted.dtp"), opened.IndexFile.FullPath);
        Assert.Equal(2, opened.CallTree.Nodes.Count);
        Assert.Equal(ProbeResult.Continue, new ProbingSnapshotReader().ProbeLoad(opened.IndexFile));
      }
    }

    [Fact]
    public void AnOlderSnapshotWhoseConvertedCopyExistsOpensThatCopy()
    {
      using (var viewer = new Viewer())
      {
        var source = Make(ProbeResult.Mismatch);
        viewer.Shell.GetComponent<SnapshotOpener>().Open(source);
        viewer.Manager.Close();

        // The second open finds the existing Mismatch.Converted.dtp and uses it with no error.
        Assert.True(viewer.Shell.GetComponent<SnapshotOpener>().Open(source));

        Assert.Empty(viewer.Ui.Errors);
        Assert.Equal(InFolder("Mismatch.Converted.dtp"), viewer.Manager.CurrentSnapshot.Value.IndexFile.FullPath);
      }
    }

    [Theory]
    [InlineData("CancelReading", "The format of the snapshot file is not recognized|'CancelReading.dtp' is not a snapshot")]
    [InlineData("TimelineFormat", "Unable to open the snapshot.|You are trying to open a Timeline snapshot")]
    [InlineData("NoAccess", "Cannot read snapshot file|")]
    [InlineData("CantRead", "Cannot read snapshot file|")]
    [InlineData("MultifileNotFound", "The snapshot part 'MultifileNotFound.dtp.0001' is missing|")]
    public void AFileThatCannotOpenGivesItsMessage(string kindName, string message)
    {
      // InlineData passes the kind's name as a string, which is parsed back into the enum.
      var kind = (ProbeResult) Enum.Parse(typeof(ProbeResult), kindName);
      using (var viewer = new Viewer())
      {
        // Open still returns true for a refused file; the failure shows only as a single error and
        // no current snapshot.
        Assert.True(viewer.Shell.GetComponent<SnapshotOpener>().Open(Make(kind)));

        Assert.StartsWith(message, Assert.Single(viewer.Ui.Errors));
        Assert.Null(viewer.Manager.CurrentSnapshot.Value);
      }
    }
  }
}
