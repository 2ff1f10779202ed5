namespace JetBrains.dotTrace.SnapShotViews.Performance.TabRoots
{
  /// <summary>
  /// A tab that compares two tabs.
  /// </summary>
  public class DiffTabRoot : ITabRoot
  {
    public DiffTabRoot(string name) { Name = name; }

    public string Name { get; }
    public string ShortName => Name;
  }
}
