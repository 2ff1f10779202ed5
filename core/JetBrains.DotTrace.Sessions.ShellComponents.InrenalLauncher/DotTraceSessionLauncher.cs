/*
 * Starts a standalone program under the profiler, waits for it off the calling thread and turns
 * its result into a snapshot file. StartNewSession names the file, may open a core log beside it,
 * starts the process behind a short-lived progress UI, raises the running flag and, where a
 * factory exists, shows a controller window tied to the session lifetime. A background task then
 * waits for exit, calls WriteSnapshot, hands the file to every viewer opener and the exit code to
 * every exit-code holder. Last, it ends the session, closes the log and clears the flag.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using JetBrains.Annotations;
using JetBrains.Application;
using JetBrains.Application.BuildScript.Application.Zones;
using JetBrains.Application.Parts;
using JetBrains.Common.SnapshotManagement.Statistics;
using JetBrains.Common.Util.Shell.ConsoleHelpers;
using JetBrains.Common.Util.Shell.Viewers;
using JetBrains.DotTrace.Sessions.ShellComponents;
using JetBrains.dotTrace.SnapshotsManagement;
using JetBrains.dotTrace.Snapshot.Performance.Section;
using JetBrains.Profiler.Configuration;
using JetBrains.Lifetimes;
using JetBrains.Profiler.Engine;
using JetBrains.Profiler.InternalLauncher;
using JetBrains.Profiler.Launcher;
using JetBrains.Profiler.Snapshot.Interface;
using JetBrains.Profiler.Snapshot.Performance.Sections;
using JetBrains.Profiler.Snapshot.Storage;
using JetBrains.Profiler.Snapshot.Storage.Sections;
using JetBrains.Profiler.Windows.Argument;
using JetBrains.Profiler.Windows.Info;
using JetBrains.Util;

namespace JetBrains.DotTrace.Sessions.ShellComponents.InrenalLauncher
{
  /// <summary>
  /// Runs a program under the profiler engine, writes a snapshot of the run to the temporary
  /// snapshots folder and, where the viewer-opener zone is on, opens it in the viewer.
  /// </summary>
  [ShellComponent(Instantiation.DemandAnyThreadSafe)]
  [ZoneMarker(typeof(IInternalLauncherZone))]
  public class DotTraceSessionLauncher
  {
    [NotNull] private readonly ProfilingSessionsCollection mySessions;
    [NotNull] private readonly ISessionErrorsHandler myErrorsHandler;
    /// <summary>
    /// Every registered holder gets the profiled program's exit code once the snapshot is handled.
    /// </summary>
    [NotNull] private readonly IEnumerable<ConsoleApplicationExitCode> myExitCodes;
    [NotNull] private readonly IEnumerable<OpenSnapshotUtil> myViewerOpeners;
    [NotNull] private readonly ILogger myLogger;
    [CanBeNull] private readonly InternalLauncherUiFactoryBase myUiFactory;
    [CanBeNull] private readonly UIComponentsBuilderBase myUiBuilder;

    /// <summary>
    /// A host that shows windows gives the controller window's factory and the progress UI; a
    /// console host has neither.
    /// </summary>
    public DotTraceSessionLauncher([NotNull] ProfilingSessionsCollection sessions, [NotNull] ISessionErrorsHandler errorsHandler,
      [NotNull] IEnumerable<ConsoleApplicationExitCode> exitCodes, [NotNull] IEnumerable<OpenSnapshotUtil> viewerOpeners, [NotNull] ILogger logger,
      [Optional, CanBeNull] InternalLauncherUiFactoryBase uiFactory, [Optional, CanBeNull] UIComponentsBuilderBase uiBuilder)
    {
      myViewerOpeners = viewerOpeners;
      myUiFactory = uiFactory;
      myUiBuilder = uiBuilder;
      mySessions = sessions;
      myErrorsHandler = errorsHandler;
      myExitCodes = exitCodes;
      myLogger = logger;
    }

    public void StartNewSession([NotNull] ProfileConfiguration configuration, SnapshotOpenReason openReason)
    {
      // Throws InvalidCastException for any argument other than a standalone one; WriteSnapshot
      // repeats the same cast.
      var argument = (StandaloneArgument) configuration.Argument;
      var timeline = configuration.Info is TimelineInfo;
      // Joins the program file name without extension, the local time to the second and six hex
      // digits of a new GUID, which keeps runs started in the same second apart.
      var name = $"{Path.GetFileNameWithoutExtension(argument.FileName)}-{DateTime.Now:yyyyMMdd-HHmmss}-{Guid.NewGuid().ToString("N").Substring(0, 6)}";
      var snapshot = SnapshotManager.TemporarySnapshotsFolder.Combine(name + (timeline ? ".dtt" : ".dtp"));
      // Created before the core log, because File.CreateText needs the folder; it does nothing
      // when the folder exists.
      Directory.CreateDirectory(SnapshotManager.TemporarySnapshotsFolder.FullPath);
      // A log is made only when a log mask is set, as the snapshot path with .log appended, and it
      // goes to the started process.
      var coreLog = configuration.CoreOptions?.CoreLogMask != null ? File.CreateText(snapshot.FullPath + ".log") : null;
      ProfiledProcess process;
      try
      {
        // Ending this lifetime at the block's end removes the progress UI whether the start
        // succeeded or threw.
        using (var starting = new LifetimeDefinition())
        {
          var progress = myUiBuilder?.Build().LauncherUI.GetProgressor(starting.Lifetime);
          progress?.Start(1);
          process = ProfiledProcess.Start(argument.FileName, argument.Arguments, argument.WorkingDirectory, coreLog);
          progress?.Advance();
        }
      }
      catch (Exception e) when (e is System.ComponentModel.Win32Exception || e is IOException || e is InvalidOperationException)
      {
        // The background task that otherwise closes the log never runs on this path.
        coreLog?.Dispose();
        myErrorsHandler.StartProfilingFailed($"Cannot start '{argument.FileName}': {e.Message}");
        return;
      }

      // Set only after a successful start and cleared in the task's finally block, so it covers
      // the run and the snapshot writing.
      mySessions.HasProfilingSession.Value = true;
      var session = new LifetimeDefinition();
      myUiFactory?.CreateController(new InternalLauncherControllerParams
        {Title = Path.GetFileName(argument.FileName), FileName = argument.FileName, Arguments = argument.Arguments}).Run(session.Lifetime);
      // StartNewSession returns at this point; a failure in waiting, writing or opening is logged,
      // skips the later steps and still reaches the finally block.
      Task.Run(() =>
      {
        try
        {
          var result = process.WaitForExit();
          WriteSnapshot(snapshot, configuration, result);
          myLogger.Info($"Snapshot saved to {snapshot.FullPath}");
          // Openers run only after the writer of the file has been disposed.
          foreach (var opener in myViewerOpeners) opener.OpenInExternalViewerOrShowError(snapshot, null, openReason.ToString());
          foreach (var exitCode in myExitCodes) exitCode.ExitCode = result.ExitCode;
        }
        catch (Exception e)
        {
          myLogger.Error(e, "The profiling session failed");
        }
        finally
        {
          session.Terminate();
          coreLog?.Dispose();
          mySessions.HasProfilingSession.Value = false;
        }
      });
    }

    /// <summary>
    /// A performance snapshot holds a call tree of the process and its threads; a timeline one holds
    /// an event a thread.
    /// </summary>
    public static void WriteSnapshot(FileSystemPath snapshot, ProfileConfiguration configuration, ProfilingResult result)
    {
      var argument = (StandaloneArgument) configuration.Argument;
      var timeline = configuration.Info is TimelineInfo;
      var info = new SnapshotInfoSection
      {
        FileName = argument.FileName,
        Arguments = argument.Arguments,
        WorkingDirectory = argument.WorkingDirectory,
        ProfilingType = configuration.Info is PerformanceInfo performance ? performance.MeasureType.ToString() : "Timeline",
        ProcessId = result.ProcessId,
        StartTime = result.StartTime,
        Duration = result.Duration,
        ExitCode = result.ExitCode
      };
      // The magic chosen here is the value IsTimelineSnapshot compares against; the Info section
      // is added first, then one data section.
      using (var writer = SnapshotUtil.Create(snapshot, timeline ? SnapshotUtil.TimelineMagic : SnapshotUtil.PerformanceMagic))
      {
        writer.AddSection(ExecutionSectionType.Info, SnapshotInfoSection.CurrentVersion, info.Write);
        if (timeline)
        {
          var events = result.Threads.Select(t => new TimelineThreadEvent
            {ThreadId = t.Id, Name = t.Name, Start = t.FirstSeen, End = t.LastSeen, CpuTime = t.CpuTime}).ToList();
          writer.AddSection(ExecutionSectionType.TimelineEvents, TimelineEventsSection.CurrentVersion, w => TimelineEventsSection.Write(w, events));
        }
        else
        {
          // The program's record sits at index 0 with the whole run's duration; each thread record
          // follows and passes 0 where the program's passes -1.
          var nodes = new List<CallTreeRecord> {new CallTreeRecord(-1, Path.GetFileName(argument.FileName), ToMicroseconds(result.Duration), 1)};
          nodes.AddRange(result.Threads.Select(t => new CallTreeRecord(0, $"Thread {t.Id} ({t.Name})", ToMicroseconds(t.CpuTime), 1)));
          writer.AddSection(ExecutionSectionType.CallTree, (int) CallTreeSection.CurrentVersion, w => CallTreeSection.Write(w, nodes));
        }
      }
    }

    /// <summary>
    /// A tick is 100 ns, so dividing by 10 gives microseconds: 2.5 s is 25,000,000 ticks, or
    /// 2,500,000; any remainder is dropped.
    /// </summary>
    private static long ToMicroseconds(TimeSpan time) => time.Ticks / 10;
  }
}
