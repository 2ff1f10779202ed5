/*
 * Reads and writes the call tree section of a snapshot. The constructor rejects a section whose
 * stored version differs from the expected one. It then reads a count followed by one record per
 * node and checks that each parent index is lower than the node's own. Write emits the same
 * layout, a count and then parent, name, time and calls for each node, so a written section reads
 * back in order.
 */
using System.Collections.Generic;
using System.IO;
using JetBrains.dotTrace.Snapshot.Performance.Section;
using JetBrains.Profiler.Snapshot.Common;
using JetBrains.Profiler.Snapshot.Legacy;
using JetBrains.Profiler.Snapshot.Storage.Sections;

namespace JetBrains.Profiler.Snapshot.Performance.Sections
{
  /// <summary>
  /// The call tree: its nodes in preorder, each after its parent.
  /// </summary>
  public class CallTreeSection
  {
    public const CallTreeSectionAvailableVersions CurrentVersion = CallTreeSectionAvailableVersions.CallTree_CustomParts;

    /// <summary>
    /// Reads the section, which must be of the given version.
    /// </summary>
    public CallTreeSection(SnapshotSection section, CallTreeSectionAvailableVersions version)
    {
      if (section.Version != (int) version)
        throw new VersionMismatchException($"The call tree is of version {section.Version}, version {(int) version} is expected");
      using (var reader = section.OpenReader())
      {
        var count = reader.ReadInt32();
        for (var i = 0; i < count; i++)
        {
          var record = new CallTreeRecord(reader.ReadInt32(), reader.ReadString(), reader.ReadInt64(), reader.ReadInt32());
          // For example, node 3 with parent 3 or 5 is rejected. The first node, at index 0, passes
          // only with a negative parent.
          if (record.Parent >= i) throw new IOException($"Call tree node {i} comes before its parent");
          Nodes.Add(record);
        }
      }
    }

    public List<CallTreeRecord> Nodes { get; } = new List<CallTreeRecord>();

    public static void Write(BinaryWriter writer, IReadOnlyCollection<CallTreeRecord> nodes)
    {
      writer.Write(nodes.Count);
      foreach (var node in nodes)
      {
        writer.Write(node.Parent);
        writer.Write(node.Name);
        writer.Write(node.TimeMicroseconds);
        writer.Write(node.Calls);
      }
    }
  }
}
