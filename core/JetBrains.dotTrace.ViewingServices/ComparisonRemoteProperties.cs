/*
 * Turns a remote instance into views that can be offered for comparison. GetRemoteViews reads the
 * snapshot path stored on the instance and, when one is set, yields a single RemoteView titled
 * with the instance's snapshot name. A RemoteView keeps that title and path, and CreateRoot builds
 * the whole-call-tree tab through the TabRootBuilder component of whichever snapshot it is handed.
 */
using System.Collections.Generic;
using JetBrains.Application.Parts;
using JetBrains.Common.Util.Shell.ViewerHelpers;
using JetBrains.dotTrace.SnapShotApi.Performance;
using JetBrains.dotTrace.SnapShotViews.Performance.TabRoots;
using JetBrains.dotTrace.ViewingServices.Persistence;
using JetBrains.Util;

namespace JetBrains.dotTrace.ViewingServices
{
  /// <summary>
  /// The views another viewer offers for comparison: its whole snapshot.
  /// </summary>
  [SnapshotComponent("", Instantiation.DemandAnyThreadSafe)]
  public class ComparisonRemoteProperties
  {
    public IEnumerable<RemoteView> GetRemoteViews(RemoteInstance instance)
    {
      var path = instance.TryGetProperty(RemoteInstancesManagerEx.SnapshotFullPath);
      // A missing or empty path yields nothing, so a caller gets either no view or exactly one.
      if (!string.IsNullOrEmpty(path))
        yield return new RemoteView(DotTraceRemoteInstanceHelper.GetRemoteSnapshotName(instance), FileSystemPath.Parse(path));
    }

    public sealed class RemoteView
    {
      public RemoteView(string title, FileSystemPath snapshotIndexFile)
      {
        Title = title;
        SnapshotIndexFile = snapshotIndexFile;
      }

      public string Title { get; }
      public FileSystemPath SnapshotIndexFile { get; }
      public bool IsDiffView => false;

      /// <summary>
      /// The view of the snapshot opened here; null when it cannot be made.
      /// </summary>
      public ITabRoot CreateRoot(PerformanceSnapshot snapshot) => snapshot.ComponentContainer.GetComponent<TabRootBuilder>().BuildSnapshotTabRoot();
    }
  }
}
