/*
 * Creates one call tree view per tab the first time that tab becomes active and hosts it in a new
 * document window. Two maps link the pieces: tab to view, for the data rules, and window to tab,
 * so that activating a window makes its tab active. Actions get the active tab's view and walkers
 * through the data rules, and these are null while no known tab is active. The source view window
 * is created once, the first time the source view becomes visible.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms.Integration;
using JetBrains.Application.DataContext;
using JetBrains.Application.Parts;
using JetBrains.dotTrace.SnapShotApi.Components;
using JetBrains.dotTrace.SnapShotApi.Performance;
using JetBrains.dotTrace.SnapShotViews.Model;
using JetBrains.dotTrace.SnapShotViews.Performance;
using JetBrains.dotTrace.SnapShotViews.Performance.PerformanceTab;
using JetBrains.dotTrace.SnapShotViews.Performance.TreeViews;
using JetBrains.dotTrace.Viewer.SourceView;
using JetBrains.Lifetimes;
using JetBrains.Standalone.TabWell.StdApplicationUI.Docking;
using JetBrains.UI.Utils;
using DataConstants = JetBrains.dotTrace.SnapShotViews.Model.DataConstants;

namespace JetBrains.dotTrace.Viewer.Components
{
  /// <summary>
  /// Shows each tab of the snapshot as a document window of the main window with its call tree
  /// view, and gives the active tab's view and walkers to actions; the source view window follows
  /// the focused call and, once shown, is a document window too.
  /// </summary>
  [SnapshotComponent("", Instantiation.ContainerSyncPrimaryThread)]
  public class PerformanceTabViews
  {
    /// <summary>
    /// Gets one entry per tab and is never emptied; the data rules and the window handler look
    /// views up here.
    /// </summary>
    private readonly Dictionary<PerformanceTabData, CallTreeView> myViews = new Dictionary<PerformanceTabData, CallTreeView>();

    public PerformanceTabViews(Lifetime lifetime, PerformanceSnapshot snapshot, PerformanceTabTracker tracker, IFiltersManager filters,
      SystemModulesSnapshotComponent systemModules, DataContexts dataContexts, DockingManager docking,
      SourceViewWindow sourceView)
    {
      // Null when the active tab is not performance tab data or has no view yet.
      CallTreeView Active() => tracker.ActiveTabDataSink.Value is PerformanceTabData tab && myViews.TryGetValue(tab, out var view) ? view : null;
      dataContexts.RegisterDataRule<ISnapshotView>(lifetime, "SnapshotView", PerformanceDataConstants.SnapshotView, _ => Active());
      dataContexts.RegisterDataRule(lifetime, "UnfilteredNodeWalker", DataConstants.UnfilteredNodeWalker, _ => Active()?.UnfilteredNodeWalker);
      dataContexts.RegisterDataRule(lifetime, "InterestedNodeWalker", DataConstants.InterestedNodeWalker, _ => Active()?.InterestedNodeWalker);
      dataContexts.RegisterDataRule(lifetime, "SiblingWalker", DataConstants.SiblingWalker, _ => Active()?.SiblingWalker);
      dataContexts.RegisterDataRule(lifetime, "SubtreeRootWalker", DataConstants.SubtreeRootWalker, _ => Active()?.SubtreeRootWalker);
      var windows = new Dictionary<object, PerformanceTabData>();
      tracker.ActiveTabDataSink.Subscribe(lifetime, tab =>
      {
        // A tab that already has a view, such as one made active again through its window, builds
        // nothing new.
        if (tab == null || myViews.ContainsKey(tab)) return;
        var view = myViews[tab] = new CallTreeView(lifetime, tab.TabRoot, filters, systemModules);
        // The control is told its current DPI once, when it is created.
        view.Control.OnDpiChange(DpiResolutions.FromWindowsFormsControl(view.Control));
        sourceView.Follow(lifetime, view);
        var window = docking.CreateDocumentWindow(lifetime, tab.TabRoot.Name, snapshot.IndexFile.FullPath);
        window.Content = new WindowsFormsHost {Child = view.Control};
        // The window is mapped before its tab is selected, so an active-window change raised by
        // that selection can already find its tab.
        windows[window] = tab;
        docking.Tabs.SelectedItem = window.Tab;
      });
      docking.ActiveWindow.Change.Advise(lifetime, args =>
      {
        if (args.New == null || !windows.TryGetValue(args.New, out var tab)) return;
        // Setting the active tab re-enters the subscription above, which returns at once because
        // the view already exists.
        tracker.ActiveTabDataSink.Value = tab;
        // The source view then shows the focused call of the newly active view.
        sourceView.Show(myViews[tab].FocusedNode);
      });
      FramedDocumentWindow sourceWindow = null;
      sourceView.ToolWindowInstance.Visible.Change.Advise(lifetime, visible =>
      {
        // The window is built only the first time the source view becomes visible; later changes
        // reuse the same window.
        if (!visible.New || sourceWindow != null) return;
        sourceWindow = docking.CreateDocumentWindow(lifetime, "Source View", null);
        sourceWindow.Content = new SourceViewPanel {DataContext = sourceView};
        // An empty title falls back to "Source View".
        sourceView.Title.Change.Advise(lifetime, title => sourceWindow.Title = string.IsNullOrEmpty(title.New) ? "Source View" : title.New);
        // Closing the window marks the tool window as hidden.
        sourceWindow.Frame.Closed.Advise(Lifetime.Eternal, _ => sourceView.ToolWindowInstance.Visible.Value = false);
        docking.Tabs.SelectedItem = sourceWindow.Tab;
      });
    }
  }
}
