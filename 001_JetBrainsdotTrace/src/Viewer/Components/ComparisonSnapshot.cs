/*
 * Lets the user diff the active performance tab against another view: another local tab, or a view
 * published by another running viewer instance. Compare gathers local tabs, then remote views,
 * into one item list. ShowDiffTargetChooser either shows that list as a popup menu or, if it is
 * empty, offers to open another snapshot. Picking an item queues a comparison that asks the tab
 * root builder for a diff root and opens it as a new detailed tab, or shows an error. A remote
 * comparison opens the other snapshot aside under a child lifetime that ends with the diff tab or
 * on failure.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JetBrains.Application.DataContext;
using JetBrains.Application.Parts;
using JetBrains.Application.UI.Actions.ActionManager;
using JetBrains.Application.UI.Controls;
using JetBrains.Application.UI.Controls.JetPopupMenu;
using JetBrains.Application.UI.Controls.Menu.DataConstants;
using JetBrains.Application.Threading;
using JetBrains.Common.Util.Shell.ViewerHelpers;
using JetBrains.dotTrace.Common.Dal;
using JetBrains.dotTrace.Features.BothSides;
using JetBrains.dotTrace.Features.BothSides.CaptureSnapshot;
using JetBrains.dotTrace.SnapShotApi;
using JetBrains.dotTrace.SnapShotApi.Performance;
using JetBrains.dotTrace.SnapShotViews.Model;
using JetBrains.dotTrace.SnapShotViews.Performance;
using JetBrains.dotTrace.SnapShotViews.Performance.PerformanceTab;
using JetBrains.dotTrace.SnapShotViews.Performance.Resources;
using JetBrains.dotTrace.SnapShotViews.Performance.TabRoots;
using JetBrains.dotTrace.SnapshotsManagement;
using JetBrains.dotTrace.ViewingServices;
using JetBrains.dotTrace.ViewingServices.Persistence;
using JetBrains.dotTrace.ViewingServices.Pipeline;
using JetBrains.DotTrace.DataStructures.Resources;
using JetBrains.Lifetimes;
using JetBrains.Profiler.Snapshot.Interface;
using JetBrains.Threading;
using JetBrains.UI.Icons;
using JetBrains.UI.RichText;
using JetBrains.Util;
using JetBrains.Util.Logging;
using JetBrains.Util.Threading.Tasks;

namespace JetBrains.dotTrace.Viewer.Components
{
  [SnapshotComponent("", Instantiation.DemandAnyThreadUnsafe)]
  public class ComparisonSnapshot
  {
    /// <summary>
    /// Shown with Yes/No/Cancel when no comparison target could be listed; only Yes leads to
    /// opening a snapshot.
    /// </summary>
    private const string OtherSnapshotQuestion =
      "This is the only open snapshot and you don't have any other tabs. Do you want to open a snapshot to compare " +
      "with?";

    /// <summary>
    /// Parent of the child lifetimes that own snapshots opened aside for remote comparisons, so
    /// those end no later than this component.
    /// </summary>
    private readonly Lifetime myLifetime;
    private readonly PerformanceSnapshot mySnapshot;
    private readonly PerformanceTabTracker myTabTracker;

    /// <summary>
    /// Source of the views each other instance publishes, and of the roots rebuilt from them over a
    /// locally opened snapshot.
    /// </summary>
    private readonly ComparisonRemoteProperties myRemoteSnapshotParameters;
    private readonly ActionManager myActionManager;

    private readonly ISnapshotManager mySnapshotManager;

    private readonly JetPopupMenus myJetPopupMenus;
    private readonly ILegacyRemoteInstanceManager myRemoteInstancesManager;
    private readonly IThreading myThreading;
    private readonly ITabRootBuilder myTabRootBuilder;

    public ComparisonSnapshot(
      Lifetime lifetime,
      PerformanceSnapshot snapshot,
      PerformanceTabTracker tabTracker, 
      ComparisonRemoteProperties remoteSnapshotParameters,
      ActionManager actionManager,
      ILegacyRemoteInstanceManager remoteInstancesManager, 
      ISnapshotManager snapshotManager,
      JetPopupMenus jetPopupMenus,
      IThreading threading,
      ITabRootBuilder tabRootBuilder)
    {
      myLifetime = lifetime;
      mySnapshot = snapshot;
      myTabTracker = tabTracker;
      myRemoteSnapshotParameters = remoteSnapshotParameters;
      myActionManager = actionManager;
      mySnapshotManager = snapshotManager;
      myJetPopupMenus = jetPopupMenus;
      myRemoteInstancesManager = remoteInstancesManager;
      myThreading = threading;
      myTabRootBuilder = tabRootBuilder;
    }

    /// <summary>
    /// True only when a tab is active and its root is neither multi-functional nor a diff result.
    /// </summary>
    public bool CanCompare()
    {
      var tabData = myTabTracker.ActiveTabDataSink.Value;
      if (tabData == null)
        return false;
      return IsProperViewForComparison(tabData.TabRoot);
    }

    /// <summary>
    /// Local items come first. The out flag from the remote pass tells the chooser whether any
    /// remote view was listed, which decides if the "open another snapshot" entry is added.
    /// </summary>
    public void Compare()
    {
      var items = new List<SimpleMenuItem>();
      CollectLocalViews(items);
      bool needSeparator;
      // needSeparator comes back true unless at least one remote view item was added.
      CollectRemoteViews(items, mySnapshot.IsSamplingMode, out needSeparator);

      ShowDiffTargetChooser(items, needSeparator);
    }

    /// <summary>
    /// Every tab except the active one whose root passes IsProperViewForComparison becomes an item
    /// labelled with the root's ShortName.
    /// </summary>
    private void CollectLocalViews(List<SimpleMenuItem> items)
    {
      var tabData = myTabTracker.ActiveTabDataSink.Value;
      if (tabData == null)
        return;

      // Captured now, so a click diffs against the tab that was active when the menu was built,
      // not when it is clicked.
      var activeView = tabData.TabRoot;
      var selectedViews =
        myTabTracker.PerformanceTabs.Select(tab => tab.TabRoot).Where(currentTabRoot => currentTabRoot != activeView)
        .Where(IsProperViewForComparison);
      // The click handler does not compare inline; it queues CompareWithLocalView through
      // ExecuteOrQueue.
      items.AddRange(selectedViews.Select(r => new SimpleMenuItem(r.ShortName, null, () => myThreading.ExecuteOrQueue("SelectedDiffView",() => CompareWithLocalView(activeView, r)))));
    }

    /// <summary>
    /// Null, multi-functional and diff roots are rejected, so a diff result cannot be chosen as
    /// either side of a new diff.
    /// </summary>
    private static bool IsProperViewForComparison(ITabRoot tabRoot)
    {
      if (tabRoot == null)
        return false;
      return !(tabRoot is MultiFunctionalTabRoot) && 
             !(tabRoot is DiffTabRoot);
    }

    /// <summary>
    /// Instances with no name or no type are skipped. Instances whose mode differs from this
    /// snapshot get a pale notice. The rest list their views under a pale header. For example, if
    /// this snapshot is sampling and the remote type is "Tracing", the notice reads "Remote
    /// snapshot X has inproper type (not a sampling)".
    /// </summary>
    private void CollectRemoteViews(ICollection<SimpleMenuItem> items, bool isSampling, out bool needSeparator)
    {
      // Starts true, and the first remote view clears it after adding one separator, so this
      // method inserts at most one separator ahead of all remote views.
      needSeparator = true;
      var tabData = myTabTracker.ActiveTabDataSink.Value;
      if (tabData == null)
        return;
      var activeView = tabData.TabRoot;

      foreach (var instance in myRemoteInstancesManager.OtherInstances)
      {
        var processName = DotTraceRemoteInstanceHelper.GetRemoteSnapshotName(instance);
        var snapshotType = DotTraceRemoteInstanceHelper.GetRemoteSnapshotType(instance);
        if (processName.IsNullOrEmpty() || snapshotType.IsNullOrEmpty())
          continue;

        // && binds tighter than ||, so this reads: (this snapshot is sampling and the remote one
        // isn't) or (this snapshot is tracing and the remote one isn't).
        if (isSampling && snapshotType != SnapshotRemoteProperties.SamplingMode ||
            !isSampling && snapshotType != SnapshotRemoteProperties.TracingMode)
        {
          var message = "Remote snapshot " + processName + " has inproper type ";
          message += isSampling ? "(not a sampling)" : "(sampling)";
          // The empty action makes the notice informational only.
          items.Add(new SimpleMenuItem(message, null, () => { }) {Style = MenuItemStyle.Pale});
          continue;
        }

        // The header is added once per instance, and only when the instance has at least one view.
        var isFirst = true;
        foreach (var remoteView in myRemoteSnapshotParameters.GetRemoteViews(instance))
        {
          if (needSeparator)
          {
            items.Add(SimpleMenuItem.CreateSeparator());
            needSeparator = false;
          }

          if (isFirst)
          {
            items.Add(new SimpleMenuItem("Remote snapshot " + processName, null, () => { }) {Style = MenuItemStyle.Pale});
            isFirst = false;  
          }
          
          // The guard current at menu-building time is captured and used later, when the item is
          // clicked.
          var guard = ReentrancyGuard.Current;
          Action action = () =>
            guard.ExecuteOrQueue("CompareWithRemoteView",
              () => CompareWithRemoteView(activeView, remoteView),
              priority: TaskPriority.Normal);

          var item = new SimpleMenuItem(remoteView.Title, null, action);
          // Diff views still get an item with the same action; only the style and tooltip differ.
          if (remoteView.IsDiffView)
          {
            item.Style = MenuItemStyle.None;
            item.Tooltip = "This view does not support compare operation";
          }
          items.Add(item);
        }
      }
    }

    /// <summary>
    /// Same flow as the remote case, but with no snapshot to open. A null root shows the builder's
    /// message, and success opens a detailed tab.
    /// </summary>
    private void CompareWithLocalView(ITabRoot activeRoot, ITabRoot anotherRoot)
    {
      string errorMessage;
      var newTabRoot = myTabRootBuilder.BuildDiffTabRoot(activeRoot, anotherRoot, out errorMessage);
      if (newTabRoot == null)
      {
        ShowDiffFailedError(errorMessage);
      }
      else
      {
        myTabTracker.CreateTab(newTabRoot, ViewType.Detailed, true);
      }
    }

    private void CompareWithRemoteView(ITabRoot activeRoot, ComparisonRemoteProperties.RemoteView remoteView)
    {
      // A child of myLifetime that owns the snapshot opened aside. Each failure path below
      // terminates it; success hands it to the new tab.
      var remoteSnapshotLifetime = Lifetime.Define(lifetimeParent: myLifetime);
      var anotherSnapshot = (PerformanceSnapshot) mySnapshotManager.OpenAside(remoteSnapshotLifetime.Lifetime, remoteView.SnapshotIndexFile);
      if (anotherSnapshot == null) return;

      // Rebuilds the remote view as a root over the locally opened copy of the other snapshot.
      var anotherRoot = remoteView.CreateRoot(anotherSnapshot);
      if (anotherRoot == null)
      {
        ShowDiffFailedError("Unable to recreate a remote view. Probably you have specified the diff result tab");
        remoteSnapshotLifetime.Terminate();
        return;
      }

      string errorMessage;
      var newTabRoot = myTabRootBuilder.BuildDiffTabRoot(activeRoot, anotherRoot, out errorMessage);
      if (newTabRoot == null)
      {
        ShowDiffFailedError(errorMessage);
        remoteSnapshotLifetime.Terminate();
      }
      else
      {
        // Terminating the child lifetime when the diff tab closes releases the snapshot opened
        // aside. The failure paths above terminate it at once.
        myTabTracker
          .CreateTab(newTabRoot, ViewType.Detailed, true)
          .AddAction(remoteSnapshotLifetime.Terminate);
      }
    }

    /// <summary>
    /// A null message becomes "Unknown error".
    /// </summary>
    private static void ShowDiffFailedError(string message)
    {
      MessageBox.ShowError(message ?? "Unknown error", "Could Not Perform Diff");
    }

    /// <summary>
    /// answer is a nullable bool: Yes is true, No is false, and Cancel is null. Only Yes opens a
    /// snapshot.
    /// </summary>
    private void ShowDiffTargetChooser(List<SimpleMenuItem> items, bool needSeparator)
    {
      if (items.Count == 0)
      {
        var answer = MessageBox.ShowYesNoCancel(OtherSnapshotQuestion);
        if (answer == true)
          OpenComparisonSnapshot();
        return;
      }

      // Reached with a non-empty list. The open-and-repeat entry is added only when no remote view
      // was listed, for example when only local tabs or remote type notices are present.
      if (needSeparator)
      {
        items.Add(SimpleMenuItem.CreateSeparator());
        items.Add(new SimpleMenuItem(
          "Open another snapshot and repeat comparison",
          DotTraceLegacyThemedIcons.OpenSnapshot.Id,
          () =>
          {
            // Queued through the current reentrancy guard rather than run inside the menu
            // callback.
            ReentrancyGuard.Current.ExecuteOrQueue("OpenSnapshot", OpenComparisonSnapshot);
          }) {Style = MenuItemStyle.Enabled});
      }

      var menu = myJetPopupMenus.Create();
      menu.KeyboardAcceleration.Value = KeyboardAccelerationFlags.Mnemonics;
      menu.Caption.Value = WindowlessControlAutomation.Create("Choose Tab to Compare:");
      menu.SetItems(items.ToArray());
      // Shown with a delay, with the caption and items set above.
      myJetPopupMenus.Show(menu, JetPopupMenu.ShowWhen.WithDelay, null);
    }

    /// <summary>
    /// Runs the open-snapshot action through the action manager with a null argument.
    /// </summary>
    private void OpenComparisonSnapshot()
    {
      myActionManager.ExecuteAction<Viewer.Actions.OpenActions.OpenSnapshotAction>(null);
    }
  }
}
