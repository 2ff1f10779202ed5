namespace JetBrains.dotTrace.SnapShotViews.Performance.TabRoots
{
  /// <summary>
  /// What a tab shows: the whole call tree, a subtree, a thread or a comparison.
  /// </summary>
  public interface ITabRoot
  {
    string Name { get; }
    string ShortName { get; }
  }
}
