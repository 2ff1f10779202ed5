/*
 * Names the two kinds of view a performance tab can show.
 */
namespace JetBrains.dotTrace.SnapShotViews.Model
{
  public enum ViewType
  {
    CalleeTree,
    Detailed
  }
}
