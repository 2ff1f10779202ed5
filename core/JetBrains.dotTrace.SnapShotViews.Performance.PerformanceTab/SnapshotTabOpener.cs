using JetBrains.Application.Parts;
using JetBrains.dotTrace.SnapShotViews.Model;
using JetBrains.dotTrace.ViewingServices.Persistence;

namespace JetBrains.dotTrace.SnapShotViews.Performance.PerformanceTab
{
  /// <summary>
  /// An opened snapshot shows its whole call tree in the first tab.
  /// </summary>
  [SnapshotComponent("", Instantiation.ContainerSyncPrimaryThread)]
  public class SnapshotTabOpener
  {
    public SnapshotTabOpener(PerformanceTabTracker tracker, TabRootBuilder builder) =>
      tracker.CreateTab(builder.BuildSnapshotTabRoot(), ViewType.CalleeTree, true, true);
  }
}
