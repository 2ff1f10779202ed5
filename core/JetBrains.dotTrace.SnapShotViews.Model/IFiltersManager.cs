using JetBrains.DataFlow;

namespace JetBrains.dotTrace.SnapShotViews.Model
{
  public interface IFiltersManager
  {
    /// <summary>
    /// Calls that take no time are hidden.
    /// </summary>
    IProperty<bool> FilterZeroPercent { get; }

    IProperty<bool> ShowRelativeBacktraces { get; }

    /// <summary>
    /// The functions, by full name, whose calls are hidden with their callees.
    /// </summary>
    IProperty<string[]> FilteredFunctions { get; }
  }
}
