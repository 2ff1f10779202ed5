using JetBrains.dotTrace.SnapShotViews.Performance.TreeViews;

namespace JetBrains.dotTrace.SnapShotViews.Performance.TreeViews.PlainView
{
  /// <summary>
  /// The flat list of functions.
  /// </summary>
  public abstract class PlainView : CallTreeViewBase
  {
  }
}
