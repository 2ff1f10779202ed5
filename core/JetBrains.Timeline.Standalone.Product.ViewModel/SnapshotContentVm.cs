using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using JetBrains.Application.Progress;
using JetBrains.Common.Util.Snapshot;
using JetBrains.Profiler.Snapshot.Interface;
using JetBrains.Profiler.Snapshot.Performance.Sections;
using JetBrains.Profiler.Snapshot.Storage;
using JetBrains.Profiler.Snapshot.Storage.Impl;
using JetBrains.Profiler.Snapshot.Storage.Sections;
using JetBrains.Util;

namespace JetBrains.Timeline.Standalone.Product.ViewModel
{
  /// <summary>
  /// A row of a snapshot's view: a call tree node or a thread of the timeline, indented by depth.
  /// </summary>
  public sealed class SnapshotRowVm
  {
    public SnapshotRowVm(int depth, string name, string details)
    {
      Depth = depth;
      Name = name;
      Details = details;
    }

    public int Depth { get; }
    public string Name { get; }
    public string Details { get; }
    public string Text => new string(' ', Depth * 4) + Name + "  " + Details;
  }

  /// <summary>
  /// The plain view of what a snapshot file holds: the profiled program and its call tree or
  /// timeline.
  /// </summary>
  public sealed class SnapshotContentVm : SnapshotReader
  {
    private SnapshotContentVm()
    {
    }

    public string Summary { get; private set; } = "";
    public List<SnapshotRowVm> Rows { get; } = new List<SnapshotRowVm>();

    /// <summary>
    /// Reads the snapshot; a file that is no snapshot or cannot be read raises the storage's
    /// exception.
    /// </summary>
    public static SnapshotContentVm Read(FileSystemPath path)
    {
      var content = new SnapshotContentVm();
      using (var snapshot = SnapshotUtil.Open(path, FileShare.Read, StreamType.UserStream))
        content.ReadSnapshot(snapshot, snapshot.Magic, NullProgressIndicator.Create(), content.Add);
      return content;
    }

    private bool Add(SnapshotSection section)
    {
      switch (section.Type)
      {
        case ExecutionSectionType.Info:
          var info = SnapshotInfoSection.Read(section);
          Summary = $"{info.FileName} {info.Arguments}\n{info.ProfilingType}, started {info.StartTime:G}, " +
                    $"ran {info.Duration.TotalMilliseconds:F0} ms, exit code {info.ExitCode}";
          break;
        case ExecutionSectionType.CallTree:
          var nodes = new CallTreeSection(section, CallTreeSection.CurrentVersion).Nodes;
          var depths = new int[nodes.Count];
          for (var i = 0; i < nodes.Count; i++)
          {
            depths[i] = nodes[i].Parent < 0 ? 0 : depths[nodes[i].Parent] + 1;
            Rows.Add(new SnapshotRowVm(depths[i], nodes[i].Name, $"{nodes[i].TimeMicroseconds / 1000.0:F1} ms, {nodes[i].Calls} call(s)"));
          }
          break;
        case ExecutionSectionType.TimelineEvents:
          Rows.AddRange(TimelineEventsSection.Read(section).Select(e => new SnapshotRowVm(0, $"Thread {e.ThreadId} ({e.Name})",
            $"{Ms(e.Start)}–{Ms(e.End)} ms, CPU {Ms(e.CpuTime)} ms")));
          break;
      }
      return true;
    }

    private static string Ms(TimeSpan time) => time.TotalMilliseconds.ToString("F0");
  }
}
