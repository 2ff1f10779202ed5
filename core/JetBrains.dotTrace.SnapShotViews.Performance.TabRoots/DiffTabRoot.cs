namespace JetBrains.dotTrace.SnapShotViews.Performance.TabRoots
{
  /// <summary>
  /// A tab that compares two tabs.
  /// </summary>
  public class DiffTabRoot : ITabRoot
  {
    public DiffTabRoot(string name) { Name = name; }

    /// <summary>
    /// The active tab's calls against the other's.
    /// </summary>
    public DiffTabRoot(CallTreeTabRoot first, CallTreeTabRoot second) : this(first.ShortName + " vs " + second.ShortName)
    {
      First = first;
      Second = second;
    }

    public CallTreeTabRoot First { get; }
    public CallTreeTabRoot Second { get; }

    public string Name { get; }
    public string ShortName => Name;
  }
}
