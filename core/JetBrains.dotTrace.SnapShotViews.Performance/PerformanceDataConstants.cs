using JetBrains.Application.DataContext;
using JetBrains.dotTrace.SnapShotViews.Model;

namespace JetBrains.dotTrace.SnapShotViews.Performance
{
  public static class PerformanceDataConstants
  {
    /// <summary>
    /// The view that has the focus.
    /// </summary>
    public static readonly DataConstant<ISnapshotView> SnapshotView = new DataConstant<ISnapshotView>("SnapshotView");
  }
}
