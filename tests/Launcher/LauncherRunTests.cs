/*
 * Starts the built ConsoleProfiler.exe under mono as a child process and checks its exit code, its
 * output and the snapshot files it leaves behind. The working directory and TMPDIR both point at a
 * per-test temporary folder, and snapshots are looked for in that folder's Snapshots subfolder.
 * The constructor creates the folder and Dispose deletes it recursively, so each test sees only
 * its own snapshots. OnlySnapshot relies on that, because Single throws when zero or several files
 * match. The Snapshots folder is made by the launcher, not by these tests, so Run comes before any
 * look into it.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using JetBrains.Profiler.Snapshot.Common;
using JetBrains.Profiler.Snapshot.Interface;
using JetBrains.Profiler.Snapshot.Performance.Sections;
using JetBrains.Profiler.Snapshot.Storage;
using JetBrains.Profiler.Snapshot.Storage.Sections;
using JetBrains.Util;
using Xunit;

namespace Tests.Launcher
{
  /// <summary>
  /// Runs the built launcher the way a user does, under Mono, with its own temporary folder.
  /// </summary>
  public class LauncherRunTests : IDisposable
  {
    /// <summary>
    /// A GUID in N format (32 hex digits, no hyphens) makes the folder unique to each test
    /// instance, since xUnit builds a new instance for every test.
    /// </summary>
    private readonly string myTemp = Path.Combine(Path.GetTempPath(), "launcher-test-" + Guid.NewGuid().ToString("N"));

    public LauncherRunTests() => Directory.CreateDirectory(myTemp);

    public void Dispose() => Directory.Delete(myTemp, true);

    private (int ExitCode, string Out, string Error) Run(params string[] args)
    {
      var launcher = Path.Combine(Path.GetDirectoryName(typeof(LauncherRunTests).Assembly.Location), "ConsoleProfiler.exe");
      // Arguments are joined with single spaces and no quoting, so an argument containing spaces
      // must carry its own quotes, as "pwd; exit 3" does below.
      var start = new ProcessStartInfo("mono", string.Join(" ", new[] {launcher}.Concat(args)))
      {
        UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true, WorkingDirectory = myTemp
      };
      // The launcher's temporary files go into the test folder, where the Snapshots assertions
      // look for them.
      start.EnvironmentVariables["TMPDIR"] = myTemp;
      // The viewer that the launcher opens after profiling finds no display and ends at once.
      start.EnvironmentVariables.Remove("DISPLAY");
      using (var process = Process.Start(start))
      {
        // Both streams are read asynchronously before waiting, because a child that fills a
        // redirected pipe blocks until it is read, and WaitForExit would then time out.
        var output = process.StandardOutput.ReadToEndAsync();
        var error = process.StandardError.ReadToEndAsync();
        // A launcher still running after 60 seconds fails the test instead of hanging the run.
        Assert.True(process.WaitForExit(60000), "the launcher did not end");
        return (process.ExitCode, output.Result, error.Result);
      }
    }

    private StorageSnapshot OnlySnapshot(string extension)
    {
      var index = Directory.GetFiles(Path.Combine(myTemp, "Snapshots"), "*" + extension).Single();
      return SnapshotUtil.Open(FileSystemPath.Parse(index), FileShare.Read, JetBrains.Common.Util.Snapshot.StreamType.UserStream);
    }

    [Fact]
    public void ProfilesProgramAndWritesPerformanceSnapshot()
    {
      // The quoted script prints its working directory and exits with 3, so --work-dir=/usr must
      // become that directory and the child's exit code must become the launcher's.
      var run = Run("--work-dir=/usr", "/bin/sh", "-c", "\"pwd; exit 3\"");

      Assert.Equal(3, run.ExitCode);
      Assert.StartsWith("/usr", run.Out);
      Assert.Contains("Opening " + Path.Combine(myTemp, "Snapshots"), run.Error);
      using (var snapshot = OnlySnapshot(".dtp"))
      {
        Assert.Equal(SnapshotUtil.PerformanceMagic, snapshot.Magic);
        var info = SnapshotInfoSection.Read(snapshot.Sections.Single(s => s.Type == ExecutionSectionType.Info));
        Assert.Equal("/bin/sh", info.FileName);
        // The arguments are stored as one string after the executable name, keeping the quotes the
        // shell received.
        Assert.Equal("-c \"pwd; exit 3\"", info.Arguments);
        Assert.Equal("Sampling", info.ProfilingType);
        Assert.Equal(3, info.ExitCode);
        var tree = new CallTreeSection(snapshot.Sections.Single(s => s.Type == ExecutionSectionType.CallTree), CallTreeSection.CurrentVersion);
        Assert.Equal("sh", tree.Nodes[0].Name);
        // Node 0 is the profiled process, and every other node has node 0 as its parent.
        Assert.True(tree.Nodes.Skip(1).All(n => n.Parent == 0));
      }
    }

    [Fact]
    public void TimelineTypeWritesTimelineSnapshot()
    {
      var run = Run("--profiling-type=timeline", "/bin/sh", "-c", "true");

      Assert.Equal(0, run.ExitCode);
      using (var snapshot = OnlySnapshot(".dtt"))
      {
        Assert.Equal(SnapshotUtil.TimelineMagic, snapshot.Magic);
        Assert.Contains(snapshot.Sections, s => s.Type == ExecutionSectionType.TimelineEvents);
        // Here the info section is expected to be the first section, while the performance test
        // finds it by its type.
        Assert.Equal("Timeline", SnapshotInfoSection.Read(snapshot.Sections[0]).ProfilingType);
      }
    }

    [Fact]
    public void HelpAndArgumentErrorsArePrintedAndTheLauncherEnds()
    {
      // With no arguments the launcher prints its help and exits with 0.
      var help = Run();
      Assert.Equal(0, help.ExitCode);
      Assert.StartsWith("dotTrace", help.Out);
      Assert.Contains("Usage: ConsoleProfiler [options] <executable> [<arguments>]", help.Out);
      Assert.Contains("--enable_core_logs", help.Out);

      var missing = Run("/no/such/program");
      Assert.Contains("File '/no/such/program' does not exist", missing.Out);
      Assert.Contains("Usage: ConsoleProfiler", missing.Out);
      // A missing executable stops the launcher before any Snapshots folder is made.
      Assert.False(Directory.Exists(Path.Combine(myTemp, "Snapshots")));
    }

    [Fact]
    public void FailedStartIsLoggedAndTheLauncherEnds()
    {
      var notExecutable = Path.Combine(myTemp, "data.txt");
      File.WriteAllText(notExecutable, "no program");

      var run = Run(notExecutable);

      // A file that cannot be started still ends with exit code 0; the failure goes to standard
      // error and no performance snapshot is written.
      Assert.Equal(0, run.ExitCode);
      Assert.Contains($"ERROR [ConsoleProfilingErrorsHandler] Cannot start '{notExecutable}'", run.Error);
      Assert.Empty(Directory.GetFiles(Path.Combine(myTemp, "Snapshots"), "*.dtp"));
    }
  }
}
