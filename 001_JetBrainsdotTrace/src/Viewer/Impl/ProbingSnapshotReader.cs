/*
 * Probes a snapshot before it is fully opened: it opens the index file with shared read and delete
 * access, records its magic number, and reads its sections with a no-op progress indicator,
 * building a call-tree section along the way. Exceptions thrown during this pass are mapped to
 * ProbeResult values, and SaveText keeps a non-empty message in AuxMessage for the caller to show.
 * Continue is returned only when every section is read without an exception.
 */
using System;
using System.IO;
using JetBrains.Application.Progress;
using JetBrains.Common.Util.Snapshot;
using JetBrains.DataFlow;
using JetBrains.dotTrace.Snapshot.Performance.Section;
using JetBrains.Profiler.Snapshot.Common;
using JetBrains.Profiler.Snapshot.Interface;
using JetBrains.Profiler.Snapshot.Legacy;
using JetBrains.Profiler.Snapshot.Performance.Sections;
using JetBrains.Profiler.Snapshot.Storage;
using JetBrains.Profiler.Snapshot.Storage.Impl;
using JetBrains.Profiler.Snapshot.Storage.Sections;
using JetBrains.Util;

namespace JetBrains.dotTrace.Viewer.Impl
{
  /// <summary>
  /// It can check a snapshot version by reading one section from it.
  /// </summary>
  internal class ProbingSnapshotReader: SnapshotReader
  {
    /// <summary>
    /// Reset to empty at the start of each probe; it then holds the last non-empty exception
    /// message or the Timeline mismatch text.
    /// </summary>
    public string AuxMessage { get; private set; }

    private const uint Magic = 0x46505444;

    private const string cViewerApplicationMismatch = "You are trying to open a Timeline snapshot in dotTrace Performance Viewer (Legacy). Use dotTrace Viewer instead.";
    /// <summary>
    /// Compared with the snapshot's own magic when the format is unsupported, which tells a
    /// Timeline snapshot apart from an unreadable one.
    /// </summary>
    private const uint MagicTimeline = 0x4D455445;

    public enum ProbeResult
    {
      /// <summary>
      /// Snapshot has right version, load it.
      /// </summary>
      Continue,

      /// <summary>
      /// Snapshot has wrong version, should be converted.
      /// The convertor knows how to read every section.
      /// </summary>
      Mismatch,

      /// <summary>
      /// Snapshot is obviously corrupted or encrypted.
      /// </summary>
      CancelReading,
      NoAccess,
      CantRead,
      
      TimelineFormat,
      
      MultifileNotFound
    }

    public ProbeResult ProbeLoad(FileSystemPath indexFile)
    {
      // Declared outside the try so the catch blocks can see it; it stays 0 if opening fails
      // before the magic is read.
      uint magic = 0;
      try
      {
        AuxMessage = string.Empty;
        using (var snapshot = SnapshotUtil.Open(indexFile, FileShare.Read | FileShare.Delete, StreamType.UserStream))
        {
          magic = snapshot.Magic;
          ReadSnapshot(
            snapshot,
            Magic,
            NullProgressIndicator.Create(),
            section =>
            {
              if (section.Type == ExecutionSectionType.CallTree)
              {
                // Constructed only for its side effects; the object itself is discarded.
                new CallTreeSection(section, CallTreeSectionAvailableVersions.CallTree_CustomParts);
              }
              return true;
            });
        }

        return ProbeResult.Continue;
      }
      catch (MultiFileSnapshotStorageException ex)
      {
        SaveText(ex);
        return ProbeResult.MultifileNotFound;
      }
      catch (UnsupportedFormatException ex)
      {
        // Example: a magic equal to MagicTimeline gives TimelineFormat with the fixed viewer
        // message, while any other magic, including 0, gives CancelReading with the exception
        // text.
        SaveText(magic == MagicTimeline ? cViewerApplicationMismatch : ex.Message);
        return magic == MagicTimeline ? ProbeResult.TimelineFormat : ProbeResult.CancelReading;
      }
      catch (VersionMismatchException ex)
      {
        SaveText(ex);
        return ProbeResult.Mismatch;
      }
      catch (UnauthorizedAccessException ex)
      {
        SaveText(ex);
        return ProbeResult.NoAccess;
      }
      catch (NotSupportedException ex)
      {
        SaveText(ex);
        return ProbeResult.CantRead;
      }
      catch (IOException ex)
      {
        SaveText(ex);
        return ProbeResult.CantRead;
      }
    }

    private void SaveText(Exception e)
    {
      SaveText(e.Message);
    }

    private void SaveText(string message)
    {
      // Null or empty messages are ignored, so they never overwrite an earlier text.
      if (!string.IsNullOrEmpty(message))
        AuxMessage = message;
    }
  }
}
