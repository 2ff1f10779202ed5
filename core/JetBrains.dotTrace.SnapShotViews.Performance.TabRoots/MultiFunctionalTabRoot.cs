namespace JetBrains.dotTrace.SnapShotViews.Performance.TabRoots
{
  /// <summary>
  /// A tab of several functions, each a root.
  /// </summary>
  public class MultiFunctionalTabRoot : ITabRoot
  {
    public MultiFunctionalTabRoot(string name) { Name = name; }

    public string Name { get; }
    public string ShortName => Name;
  }
}
