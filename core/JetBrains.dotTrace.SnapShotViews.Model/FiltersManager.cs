/*
 * Keeps one shell-wide set of filter properties with their defaults: zero-time calls hidden,
 * relative backtraces off, and no functions filtered.
 */
using JetBrains.Application;
using JetBrains.Application.Parts;
using JetBrains.DataFlow;

namespace JetBrains.dotTrace.SnapShotViews.Model
{
  [ShellComponent(Instantiation.DemandAnyThreadSafe)]
  public class FiltersManager : IFiltersManager
  {
    public IProperty<bool> FilterZeroPercent { get; } = new Property<bool>("FilterZeroPercent", true);
    public IProperty<bool> ShowRelativeBacktraces { get; } = new Property<bool>("ShowRelativeBacktraces", false);
    /// <summary>
    /// Starts as an empty array, not null.
    /// </summary>
    public IProperty<string[]> FilteredFunctions { get; } = new Property<string[]>("FilteredFunctions", new string[0]);
  }
}
