/*
 * Keeps a snapshot's open tabs and tracks which one is active. CreateTab adds a tab under a
 * lifetime nested in the tracker's own. When that nested lifetime ends, or the tracker's lifetime
 * ends, the tab is removed. If it was the active tab, the active tab is cleared.
 */
using System.Collections.Generic;
using JetBrains.Application.Parts;
using JetBrains.Common.Util.DataPipes;
using JetBrains.DataFlow;
using JetBrains.dotTrace.SnapShotViews.Model;
using JetBrains.dotTrace.SnapShotViews.Performance.TabRoots;
using JetBrains.Lifetimes;

namespace JetBrains.dotTrace.SnapShotViews.Performance.PerformanceTab
{
  /// <summary>
  /// The tabs of a snapshot and the active one.
  /// </summary>
  [SnapshotComponent("", Instantiation.DemandAnyThreadSafe)]
  public class PerformanceTabTracker
  {
    private readonly Lifetime myLifetime;
    /// <summary>
    /// Kept in creation order; an entry leaves when its lifetime terminates.
    /// </summary>
    private readonly List<PerformanceTabData> myTabs = new List<PerformanceTabData>();

    public PerformanceTabTracker(Lifetime lifetime) { myLifetime = lifetime; }

    public IDataController<PerformanceTabData> ActiveTabDataSink { get; } = DataProviders.Create<PerformanceTabData>();

    public IEnumerable<PerformanceTabData> PerformanceTabs => myTabs;

    /// <summary>
    /// Adds a tab of the root shown in the view type; the tab is closed when its lifetime ends.
    /// </summary>
    public Lifetime CreateTab(ITabRoot root, ViewType type, bool selectTab, bool setFocus = false)
    {
      // Nested in the tracker's lifetime, so every tab goes away when the tracker's lifetime ends.
      var definition = myLifetime.CreateNested();
      var tab = new PerformanceTabData(root, type);
      myTabs.Add(tab);
      definition.Lifetime.OnTermination(() =>
      {
        myTabs.Remove(tab);
        // Leaves no tab active; another tab is not chosen in its place.
        if (ActiveTabDataSink.Value == tab) ActiveTabDataSink.Value = null;
      });
      // The first tab becomes active even when selectTab is false.
      if (selectTab || ActiveTabDataSink.Value == null) ActiveTabDataSink.Value = tab;
      // The caller ends this lifetime to close the tab.
      return definition.Lifetime;
    }
  }

  public sealed class PerformanceTabData
  {
    public PerformanceTabData(ITabRoot root, ViewType type)
    {
      TabRoot = root;
      // Each tab holds its current view in a property, starting with the requested view type.
      ActiveTab = new Property<PerformanceTabView>("ActiveTab", new PerformanceTabView(type));
    }

    public ITabRoot TabRoot { get; }
    public IProperty<PerformanceTabView> ActiveTab { get; }
  }

  public sealed class PerformanceTabView
  {
    public PerformanceTabView(ViewType type) { Type = type; }

    public ViewType Type { get; }
  }
}
