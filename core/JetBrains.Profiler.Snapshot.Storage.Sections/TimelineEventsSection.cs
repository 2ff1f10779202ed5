/*
 * Serializes the timeline's per-thread records. Write stores a count, then for each thread its id,
 * its name, and its start, end and CPU time as ticks. Read opens the section's part file and reads
 * the same fields back, in the same order, into a new list.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace JetBrains.Profiler.Snapshot.Storage.Sections
{
  /// <summary>
  /// A thread of the timeline: when it was first and last seen after the start, and its CPU time.
  /// </summary>
  public sealed class TimelineThreadEvent
  {
    public int ThreadId { get; set; }
    public string Name { get; set; }
    public TimeSpan Start { get; set; }
    public TimeSpan End { get; set; }
    public TimeSpan CpuTime { get; set; }
  }

  public static class TimelineEventsSection
  {
    public const int CurrentVersion = 1;

    public static void Write(BinaryWriter writer, IReadOnlyCollection<TimelineThreadEvent> events)
    {
      writer.Write(events.Count);
      foreach (var e in events)
      {
        writer.Write(e.ThreadId);
        // A null name is written as empty and reads back as an empty string.
        writer.Write(e.Name ?? "");
        writer.Write(e.Start.Ticks);
        writer.Write(e.End.Ticks);
        writer.Write(e.CpuTime.Ticks);
      }
    }

    public static List<TimelineThreadEvent> Read(SnapshotSection section)
    {
      var events = new List<TimelineThreadEvent>();
      using (var reader = section.OpenReader())
      {
        var count = reader.ReadInt32();
        // Exactly count records are read; a count of zero gives an empty list.
        for (var i = 0; i < count; i++)
          events.Add(new TimelineThreadEvent
          {
            ThreadId = reader.ReadInt32(),
            Name = reader.ReadString(),
            Start = TimeSpan.FromTicks(reader.ReadInt64()),
            End = TimeSpan.FromTicks(reader.ReadInt64()),
            CpuTime = TimeSpan.FromTicks(reader.ReadInt64())
          });
      }
      return events;
    }
  }
}
