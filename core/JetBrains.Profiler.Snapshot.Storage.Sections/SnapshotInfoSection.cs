/*
 * Holds the profiled program's run details and serializes them into an info section. Write and
 * Read use the same field order, so a change to one needs the same change in the other.
 */
using System;
using System.IO;

namespace JetBrains.Profiler.Snapshot.Storage.Sections
{
  /// <summary>
  /// The profiled program and its run.
  /// </summary>
  public sealed class SnapshotInfoSection
  {
    public const int CurrentVersion = 1;

    public string FileName { get; set; }
    public string Arguments { get; set; }
    public string WorkingDirectory { get; set; }
    public string ProfilingType { get; set; }
    public int ProcessId { get; set; }
    public DateTime StartTime { get; set; }
    public TimeSpan Duration { get; set; }
    public int ExitCode { get; set; }

    public void Write(BinaryWriter writer)
    {
      // Null strings are written as empty ones, so they read back as empty strings, not null.
      writer.Write(FileName ?? "");
      writer.Write(Arguments ?? "");
      writer.Write(WorkingDirectory ?? "");
      writer.Write(ProfilingType ?? "");
      writer.Write(ProcessId);
      // StartTime is stored with ToBinary, which keeps the DateTime kind, and Duration is stored
      // as ticks. Read restores both with FromBinary and FromTicks.
      writer.Write(StartTime.ToBinary());
      writer.Write(Duration.Ticks);
      writer.Write(ExitCode);
    }

    public static SnapshotInfoSection Read(SnapshotSection section)
    {
      using (var reader = section.OpenReader())
        return new SnapshotInfoSection
        {
          FileName = reader.ReadString(),
          Arguments = reader.ReadString(),
          WorkingDirectory = reader.ReadString(),
          ProfilingType = reader.ReadString(),
          ProcessId = reader.ReadInt32(),
          StartTime = DateTime.FromBinary(reader.ReadInt64()),
          Duration = TimeSpan.FromTicks(reader.ReadInt64()),
          ExitCode = reader.ReadInt32()
        };
    }
  }
}
