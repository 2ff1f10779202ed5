namespace JetBrains.dotTrace.SnapShotViews.Model
{
  public enum ViewType
  {
    CallTree,
    CalleeTree,
    Detailed,
    Plain
  }
}
