/*
 * Opens a generated performance snapshot in a headless Viewer and drives its call tree view, menu
 * actions and source view window the way the main window would. Each action gets an IDataContext
 * built by Context, which puts the view and its four node walkers under the keys the actions read.
 * The constructor writes a seven-node snapshot into a per-test folder, opens it and keeps the
 * snapshot. It also replaces MessageBox.Presenter, so message texts land in myMessages for
 * assertions. Dispose resets the presenters, ends the lifetime that owns the views and prompt
 * containers, disposes the viewer and deletes the folder. Prompted answers modal prompts by
 * polling for their form on a timer.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using JetBrains.Application.Components;
using JetBrains.Application.DataContext;
using JetBrains.Application.Interop.NativeHook;
using JetBrains.Application.StdApplicationUI;
using JetBrains.Application.UI.Components;
using JetBrains.Application.UI.Validation;
using JetBrains.Application.UI.Actions;
using JetBrains.Application.UI.ActionsRevised.Menu;
using JetBrains.Application.UI.Controls;
using JetBrains.Application.UI.Controls.JetPopupMenu;
using JetBrains.DotTrace.Features.Actions.Common;
using JetBrains.dotTrace.Snapshot.Performance.Section;
using JetBrains.dotTrace.SnapShotApi.Components;
using JetBrains.dotTrace.SnapShotApi.Performance;
using JetBrains.dotTrace.SnapShotViews.Model;
using JetBrains.dotTrace.SnapShotViews.Performance;
using JetBrains.dotTrace.SnapShotViews.Performance.Actions;
using JetBrains.dotTrace.SnapShotViews.Performance.AdjustTime;
using JetBrains.dotTrace.SnapShotViews.Performance.Actions.Folding;
using JetBrains.dotTrace.SnapShotViews.Performance.Actions.Search;
using JetBrains.dotTrace.SnapShotViews.Performance.PerformanceTab;
using JetBrains.dotTrace.SnapShotViews.Performance.TabRoots;
using JetBrains.dotTrace.SnapShotViews.Performance.TreeViews;
using JetBrains.dotTrace.TreeControl;
using JetBrains.dotTrace.Viewer.Actions;
using JetBrains.dotTrace.Viewer.Actions.DiffAction;
using JetBrains.dotTrace.Viewer.Actions.Internal;
using JetBrains.dotTrace.ViewingServices.Persistence;
using JetBrains.dotTrace.ViewingServices.ToolWindows;
using JetBrains.dotTrace.Viewer.SourceView;
using JetBrains.SourceView.SourceModel.ToolWindow;
using JetBrains.SourceView.ViewModels.Actions;
using JetBrains.SourceView.ViewModels.ShellComponents;
using JetBrains.dotTrace.Viewer.Actions.OpenActions;
using JetBrains.Lifetimes;
using JetBrains.UI.Controls.Dialogs;
using JetBrains.Util;
using Tests.TreeControl;
using Xunit;
using MessageBox = JetBrains.Util.MessageBox;
using DataConstants = JetBrains.dotTrace.SnapShotViews.Model.DataConstants;

namespace Tests.PerformanceViewer
{
  /// <summary>
  /// The call tree of an opened snapshot in the tree control's view, and the View, Navigate,
  /// compare and internal actions on it and the source view window that follows it, driven through
  /// a data context as the main window's menu gives it.
  /// </summary>
  [Collection("Viewer")]
  public class CallTreeViewTests : IDisposable
  {
    /// <summary>
    /// Each test instance writes its snapshot under its own GUID-named folder.
    /// </summary>
    private readonly string myFolder = Path.Combine(Path.GetTempPath(), "viewer-test-" + Guid.NewGuid().ToString("N"));
    private readonly Viewer myViewer = new Viewer();
    /// <summary>
    /// Owns the views, the source window subscription and the prompt containers made in tests; it
    /// is terminated in Dispose.
    /// </summary>
    private readonly LifetimeDefinition myLifetime = new LifetimeDefinition();
    /// <summary>
    /// Texts shown through MessageBox, in the order shown; most tests read the last one.
    /// </summary>
    private readonly List<string> myMessages = new List<string>();
    private readonly PerformanceSnapshot mySnapshot;

    /// <summary>
    /// app (1000) > Thread 1 (700) > Main (700) > File.Read (500), Idle (0); Thread 2 (300) > Run (300).
    /// </summary>
    public CallTreeViewTests()
    {
      // Each record gives its parent's index in this array (-1 for the root), a name, a time and a
      // call count; in the row texts a time of 1000 shows as 1 ms and 500 as 0.5 ms.
      var path = Viewer.WriteSnapshot(Path.Combine(myFolder, "s.dtp"), nodes: new[]
      {
        new CallTreeRecord(-1, "app", 1000, 1), new CallTreeRecord(0, "Thread 1 (Main)", 700, 1),
        new CallTreeRecord(1, "My.Program.Main", 700, 1), new CallTreeRecord(2, "System.IO.File.Read", 500, 3),
        new CallTreeRecord(2, "My.Program.Idle", 0, 2), new CallTreeRecord(0, "Thread 2 (Worker)", 300, 1),
        new CallTreeRecord(5, "My.Worker.Run", 300, 1)
      });
      myViewer.Manager.Open(path, null, "test");
      mySnapshot = (PerformanceSnapshot) myViewer.Manager.CurrentSnapshot.Value;
      // Message boxes are captured instead of shown; Dispose sets the presenter back to null.
      MessageBox.Presenter = (caption, text) => myMessages.Add(text);
    }

    public void Dispose()
    {
      // The presenters are static, so they are reset to keep a later test in the Viewer collection
      // from writing into this instance's list.
      MessageBox.Presenter = null;
      JetPopupMenus.Presenter = null;
      myLifetime.Terminate();
      myViewer.Dispose();
      Directory.Delete(myFolder, true);
    }

    /// <summary>
    /// Looked up on each use, so it follows the tabs that the actions create and switch.
    /// </summary>
    private PerformanceTabTracker Tabs => mySnapshot.ComponentContainer.GetComponent<PerformanceTabTracker>();
    private IFiltersManager Filters => myViewer.Shell.GetComponent<IFiltersManager>();

    private CallTreeView View(ITabRoot root = null)
    {
      Display.Ensure();
      // A new view is built on each call over the active tab's root unless a root is given, so a
      // later call shows filter changes made through an earlier view.
      return new CallTreeView(myLifetime.Lifetime, root ?? Tabs.ActiveTabDataSink.Value.TabRoot, Filters,
        mySnapshot.ComponentContainer.GetComponent<SystemModulesSnapshotComponent>());
    }

    /// <summary>
    /// Flattens the tree depth first, each row before its descendants, which is the order in which
    /// the row texts are compared.
    /// </summary>
    private static IEnumerable<AbstractTreeNode> Rows(AbstractTreeNode parent) =>
      parent.Children.Cast<AbstractTreeNode>().SelectMany(r => new[] {r}.Concat(Rows(r)));

    private static List<string> Texts(CallTreeView view) => Rows(view.Control.Root).Select(r => r.ToString()).ToList();

    /// <summary>
    /// The name must have a space on both sides, so "Thread 1 (Main)" is found by its full name;
    /// Single throws if the row is hidden or appears twice.
    /// </summary>
    private static AbstractTreeNode Row(CallTreeView view, string name) => Rows(view.Control.Root).Single(r => r.ToString().Contains(" " + name + " "));

    /// <summary>
    /// A null view still gives a context with the same keys holding nulls, which is how the tests
    /// check that an action is off without a call tree view.
    /// </summary>
    private IDataContext Context(CallTreeView view) => myViewer.Shell.GetComponent<DataContexts>().CreateContext(
      new KeyValuePair<object, object>(PerformanceDataConstants.SnapshotView, view),
      new KeyValuePair<object, object>(DataConstants.UnfilteredNodeWalker, view?.UnfilteredNodeWalker),
      new KeyValuePair<object, object>(DataConstants.InterestedNodeWalker, view?.InterestedNodeWalker),
      new KeyValuePair<object, object>(DataConstants.SiblingWalker, view?.SiblingWalker),
      new KeyValuePair<object, object>(DataConstants.SubtreeRootWalker, view?.SubtreeRootWalker));

    /// <summary>
    /// Returns whether the navigate action is enabled in the given context.
    /// </summary>
    private static bool Update(NavigateGroup action, IDataContext context) => action.Update(context, new ActionPresentation(), () => false);

    [Fact]
    public void AnOpenedSnapshotShowsItsCallTreeLongestFirstWithoutZeroCalls()
    {
      var root = Assert.IsType<CallTreeTabRoot>(Tabs.ActiveTabDataSink.Value.TabRoot);

      Assert.Equal("s", root.Name);
      // Idle is missing because its time is 0, Thread 1 (700) comes before Thread 2 (300), and
      // percentages are of the root's 1000, so 500 shows as 50.00%.
      Assert.Equal(new[]
      {
        "100.00% app - 1 ms, 1 calls", "70.00% Thread 1 (Main) - 0.7 ms, 1 calls", "70.00% My.Program.Main - 0.7 ms, 1 calls",
        "50.00% System.IO.File.Read - 0.5 ms, 3 calls", "30.00% Thread 2 (Worker) - 0.3 ms, 1 calls", "30.00% My.Worker.Run - 0.3 ms, 1 calls"
      }, Texts(View(root)));
    }

    [Fact]
    public void ThePropertiesOfTheFocusedCallShowItsNameTimeAndCalls()
    {
      var view = View();
      // With no view in the context the properties action is disabled.
      Assert.False(new QuickInfoActionHandler().Update(Context(null), new ActionPresentation(), null));

      view.FocusedNode = Row(view, "System.IO.File.Read");
      Assert.True(new QuickInfoActionHandler().Update(Context(view), new ActionPresentation(), null));
      new QuickInfoActionHandler().Execute(Context(view), null);
      // The name, time and calls are joined with newlines; the time of 500 shows as 0.5 ms.
      Assert.Equal("System.IO.File.Read\nTime: 0.5 ms\nCalls: 3", myMessages.Last());
    }

    [Fact]
    public void FoldingACallShowsItsCalleesInItsPlaceAndAFilterHidesAFunctionsCalls()
    {
      var view = View();
      Assert.False(new FoldSelectionActionHandler().Update(Context(null), new ActionPresentation(), null));

      view.FocusedNode = Row(view, "My.Program.Main");
      new FoldSelectionActionHandler().Execute(Context(view), null);
      // After Main is folded, Read's parent row is Thread 1, which was Main's parent.
      Assert.Same(Row(view, "Thread 1 (Main)"), Row(view, "System.IO.File.Read").Parent);

      view.FocusedNode = Row(view, "Thread 2 (Worker)");
      new AddFilterForNodeActionHandler().Execute(Context(view), null);
      // Main was folded away and the filter hides Thread 2 with its callee Run, which leaves app,
      // Thread 1 and Read.
      Assert.Equal(3, Texts(view).Count);
      // A freshly built view hides Worker too, so the filter lives in the shared filters manager
      // and not only in this view.
      Assert.DoesNotContain(Texts(View()), t => t.Contains("Worker"));
    }

    [Fact]
    public void TheOverviewDescribesTheProgramAndTheRun()
    {
      new SnapshotOverviewActionHandler().Execute(myViewer.Context(), null);
      // The text begins with the program and its arguments, then the working directory, which is
      // empty here, and the profiling type.
      Assert.StartsWith("app -x\nWorking directory: \nProfiling type: Sampling\nProcess 0 started", myMessages.Last());
    }

    [Fact]
    public void ShowCallsConsumingZeroPercentTogglesTheFilterAndTheRows()
    {
      var view = View();
      var action = new ShowHideZeroPercentActionHandler();
      var presentation = new CheckedActionPresentation();

      // Update returns whether the item is enabled and sets Checked to whether zero-percent calls
      // are shown, which is off at first.
      Assert.True(action.Update(Context(view), presentation));
      Assert.False(presentation.Checked);
      action.Execute(Context(view));
      Assert.True(action.Update(Context(view), presentation));
      Assert.True(presentation.Checked);
      // Idle's time of 0 shows as 0.00%, with its 2 calls.
      Assert.Contains("0.00% My.Program.Idle - 0 ms, 2 calls", Texts(view));
      action.Execute(Context(view));
      Assert.DoesNotContain(Texts(view), t => t.Contains("Idle"));

      // Without a call tree view the item is disabled and shown checked.
      Assert.False(action.Update(Context(null), presentation));
      Assert.True(presentation.Checked);
    }

    [Fact]
    public void NavigationStepsOverSystemCallsToImportantCallsSiblingsAndTheSubtreeRoot()
    {
      var view = View();
      var context = Context(view);

      view.FocusedNode = Row(view, "My.Program.Main");
      // System.IO.File.Read is stepped over, so the next unfiltered node after Main is Thread 2.
      new NavigateNextUnfilteredNodeAction().Execute(context, null);
      Assert.Same(Row(view, "Thread 2 (Worker)"), view.FocusedNode);
      new NavigatePrevUnfilteredNodeAction().Execute(context, null);
      Assert.Same(Row(view, "My.Program.Main"), view.FocusedNode);

      view.FocusedNode = Row(view, "app");
      // Interesting-node navigation from app passes over the thread row to Main and then reaches
      // File.Read; the previous important step goes back to Main.
      new CallTreeNavigateNextInterestingNodeAction().Execute(context, null);
      Assert.Same(Row(view, "My.Program.Main"), view.FocusedNode);
      new CallTreeNavigateNextInterestingNodeAction().Execute(context, null);
      Assert.Same(Row(view, "System.IO.File.Read"), view.FocusedNode);
      new NavigatePrevImportantNodeAction().Execute(context, null);
      Assert.Same(Row(view, "My.Program.Main"), view.FocusedNode);

      view.FocusedNode = Row(view, "Thread 1 (Main)");
      // The two thread rows share app as their parent, so sibling steps move between them.
      new Navigate2NextSiblingActionHandler().Execute(context, null);
      Assert.Same(Row(view, "Thread 2 (Worker)"), view.FocusedNode);
      new Navigate2PrevSiblingActionHandler().Execute(context, null);
      Assert.Same(Row(view, "Thread 1 (Main)"), view.FocusedNode);

      view.FocusedNode = Row(view, "System.IO.File.Read");
      // From Read, the subtree root step goes up to app, the top of this tree.
      new Navigate2SubtreeRootActionHandler().Execute(context, null);
      Assert.Same(Row(view, "app"), view.FocusedNode);
    }

    [Fact]
    public void WalkersFindNothingPastTheEndsAndTheFocusStays()
    {
      var view = View();
      var context = Context(view);

      view.FocusedNode = Row(view, "app");
      // At the root there is no earlier node in any order and no sibling, so each of these steps
      // is disabled and only the forward step is enabled.
      Assert.False(Update(new NavigatePrevUnfilteredNodeAction(), context));
      Assert.False(Update(new NavigatePrevImportantNodeAction(), context));
      Assert.False(Update(new Navigate2PrevSiblingActionHandler(), context));
      Assert.False(Update(new Navigate2NextSiblingActionHandler(), context));
      Assert.True(Update(new NavigateNextUnfilteredNodeAction(), context));

      view.FocusedNode = Row(view, "My.Worker.Run");
      // Run is the last row, so both forward steps leave the focus where it is.
      new NavigateNextUnfilteredNodeAction().Execute(context, null);
      new CallTreeNavigateNextInterestingNodeAction().Execute(context, null);
      Assert.Same(Row(view, "My.Worker.Run"), view.FocusedNode);
      Assert.Null(view.InterestedNodeWalker.GetNextNode(view.FocusedNode));
    }

    [Fact]
    public void CompareOffersTheOtherCallTreeTabsAndOpensTheirDiff()
    {
      var compare = new CompareSnapshotsActionHandler();
      var first = Tabs.ActiveTabDataSink.Value;
      JetPopupMenu shown = null;
      // Captures the popup menu instead of showing it; the variable stays null if no menu is
      // shown.
      JetPopupMenus.Presenter = menu => shown = menu;

      // The only tab and no other viewer: the question whether to open another snapshot; No ends it.
      Console.SetIn(new StringReader("n"));
      compare.Execute(Context(null), null);
      Assert.Null(shown);
      Assert.Contains(myMessages, m => m.StartsWith("This is the only open snapshot"));

      // A second tab, a callee tree over thread 2's root, gives Compare another side to offer.
      Tabs.CreateTab(mySnapshot.ComponentContainer.GetComponent<ITabRootBuilder>().BuildThreadTabRoot(2), ViewType.CalleeTree, false);
      Assert.True(compare.Update(Context(null), new ActionPresentation(), null));
      compare.Execute(Context(null), null);
      Assert.Equal("Thread 2", shown.Items[0].Text);
      shown.Items[0].Clicked();
      // The click only queues the opening of the diff, and RunQueued runs it before the active tab
      // is checked.
      myViewer.RunQueued();

      var diff = Assert.IsType<DiffTabRoot>(Tabs.ActiveTabDataSink.Value.TabRoot);
      Assert.Equal("s vs Thread 2", diff.Name);
      // The first row pairs this snapshot's app row, 1 ms, with 0 ms on the Thread 2 side.
      Assert.Equal("100.00% app - 1 ms, 1 calls vs 0 ms", Texts(View(diff))[0]);
      // A diff is no side of another diff.
      Assert.False(compare.Update(Context(null), new ActionPresentation(), null));
      // After switching back to the first tab, Compare shows a menu again, and the diff is not
      // among its items.
      Tabs.ActiveTabDataSink.Value = first;
      compare.Execute(Context(null), null);
      Assert.DoesNotContain(shown.Items, i => i.Text == diff.ShortName);
    }

    [Fact]
    public void CompareOffersViewsOfOtherViewersOfTheSameModeAndOpensTheirSnapshotAside()
    {
      var other = Viewer.WriteSnapshot(Path.Combine(myFolder, "r.dtp"));
      var folder = Path.Combine(Path.GetTempPath(), "ViewerInstances");
      Directory.CreateDirectory(folder);
      // Each fake viewer is a sleeping process whose id names a .properties file in the shared
      // ViewerInstances folder, describing snapshot r in one mode, so the id belongs to a running
      // process while Compare reads the folder.
      var viewers = new[] {"Sampling", "Tracing"}.Select(mode =>
      {
        var process = System.Diagnostics.Process.Start("sleep", "30");
        File.WriteAllLines(Path.Combine(folder, process.Id + ".properties"), new[] {"Snapshot=r " + mode, "SnapshotType=" + mode, "SnapshotFullPath=" + other.FullPath});
        return process;
      }).ToList();
      JetPopupMenu shown = null;
      JetPopupMenus.Presenter = menu => shown = menu;
      try
      {
        new CompareSnapshotsActionHandler().Execute(Context(null), null);
        // The Tracing entry does not match this Sampling snapshot and is shown pale, with the
        // reason in its text.
        Assert.Equal(MenuItemStyle.Pale, shown.Items.Single(i => i.Text == "Remote snapshot r Tracing has inproper type (not a sampling)").Style);
        Assert.Equal(MenuItemStyle.Pale, shown.Items.Single(i => i.Text == "Remote snapshot r Sampling").Style);
        // When other viewers are listed, the item to open another snapshot is not offered.
        Assert.DoesNotContain(shown.Items, i => i.Text.StartsWith("Open another snapshot"));
        // The local item for r opens its snapshot beside s, giving a diff named "s vs r".
        shown.Items.Single(i => i.Text == "r Sampling").Clicked();
        myViewer.RunQueued();

        Assert.Equal("s vs r", Assert.IsType<DiffTabRoot>(Tabs.ActiveTabDataSink.Value.TabRoot).Name);
      }
      finally
      {
        // The sleepers are killed and their files removed even when an assertion fails, because
        // the folder is shared under the system temp path.
        foreach (var process in viewers)
        {
          process.Kill();
          File.Delete(Path.Combine(folder, process.Id + ".properties"));
        }
      }
    }

    [Fact]
    public void InternalActionsCountTheFocusedCallAndCheckTheSignatureTree()
    {
      var view = View();
      view.FocusedNode = Row(view, "System.IO.File.Read");

      new ShowNodeSsCounterAction().Execute(Context(view), null);
      Assert.Equal("Content: 1\nCounter: 1 in Tab and Ss", myMessages.Last());

      // The signature tree prints each class and reaches each method's nodes.
      var output = new StringWriter();
      var console = Console.Out;
      // Console output is swapped for a buffer and restored right after, since the check writes
      // its report to standard output.
      Console.SetOut(output);
      new DebugCheckSigtreeActionHandler().Execute(Context(view), null);
      Console.SetOut(console);
      Assert.Equal(new[] {"My.Program", "My.Worker", "System.IO.File"}, output.ToString().Split('\n').Where(l => l.Contains(".")).Select(l => l.Trim()).OrderBy(l => l));
      // Seven such lines are expected, matching the seven records written in the constructor.
      Assert.Equal(7, output.ToString().Split('\n').Count(l => l.Trim() == "Loaded 1 nodes"));
    }
  
    /// <summary>
    /// Runs the action with its offset prompt answered by the input, and the view given.
    /// </summary>
    private void Prompted(IExecutableAction action, string input, CallTreeView view)
    {
      // A child container on the shell holds a PromptWinFormHelper built with stub window and hook
      // services, and the context hands it over under ComponentContainerForFactoring.
      var prompts = new ComponentContainer(myLifetime.Lifetime, "Prompts", myViewer.Shell);
      prompts.RegisterInstance(new PromptWinFormHelper(new NoMainWindow(), new NoHooks(), myViewer.Shell.GetComponent<IUIApplication>(), new FormValidators()));
      var context = myViewer.Shell.GetComponent<DataContexts>().CreateContext(
        new KeyValuePair<object, object>(ApplicationDataConstants.ComponentContainerForFactoring, prompts),
        new KeyValuePair<object, object>(PerformanceDataConstants.SnapshotView, view));
      // Execute shows a modal form and blocks, but the WinForms message loop keeps firing this
      // timer every 20 ms; the first tick that finds the prompt fills its one text box and closes
      // it with OK.
      using (var timer = new Timer {Interval = 20})
      {
        timer.Tick += (_, __) =>
        {
          var form = Application.OpenForms.OfType<PromptWinForm>().FirstOrDefault();
          // Ticks before the form opens do nothing.
          if (form == null) return;
          // The timer is stopped first, so a later tick cannot answer a second prompt.
          timer.Stop();
          form.Controls.OfType<TextBox>().Single().Text = input;
          form.DialogResult = DialogResult.OK;
        };
        timer.Start();
        action.Execute(context, null);
      }
    }

    /// <summary>
    /// "1A2F" has no slash and section, and "0x1A/1" carries a 0x prefix; find and open word the
    /// refusal of the first one differently.
    /// </summary>
    [Theory]
    [InlineData("1A2F", "Hey, guy, the proper format was described in the form!!!", "Parameters are not parseable")]
    [InlineData("0x1A/1", "Parameters are not parseable", "Parameters are not parseable")]
    public void TheOffsetPromptRefusesWhatIsNoHexOffsetAndDecimalSection(string input, string findError, string openError)
    {
      var view = View();
      Prompted(new FindByNodeOffsetActionHandler(), input, view);
      Assert.Equal(findError, myMessages.LastOrDefault());
      myMessages.Clear();
      // A null openError would skip the open action.
      if (openError == null) return;
      Prompted(new OpenByNodeOffsetActionHandler(), input, view);
      Assert.Equal(openError, myMessages.LastOrDefault());
    }

    [Fact]
    public void TheOffsetPromptFindsTheNodeInTheViewOrOpensItsTab()
    {
      var view = View();

      // With these records, offset 6 finds My.Worker.Run and offset 3 opens System.IO.File.Read,
      // each in section 1.
      Prompted(new FindByNodeOffsetActionHandler(), "6/1", view);
      Assert.Same(Row(view, "My.Worker.Run"), view.FocusedNode);
      Prompted(new OpenByNodeOffsetActionHandler(), "3/1", view);
      // The opened tab is named after the function's short name.
      Assert.Equal("Read", Tabs.ActiveTabDataSink.Value.TabRoot.Name);
    }

    [Fact]
    public void FindFunctionGoesToTheFirstCallNamedLikeTheTextOrSaysThereIsNone()
    {
      var view = View();

      // The match ignores case and accepts a trailing part of the full name.
      Prompted(new FindFunctionByNameActionHandler(), "worker.RUN", view);
      Assert.Same(Row(view, "My.Worker.Run"), view.FocusedNode);
      Prompted(new FindFunctionByNameActionHandler(), "Write", view);
      Assert.Equal("No function named like 'Write' was called.", myMessages.Last());
    }

    [Fact]
    public void AdjustingAFunctionsTimeChangesItsCallsAndCallersUntilTheAdjustmentsAreFlushed()
    {
      var view = View();
      view.FocusedNode = Row(view, "System.IO.File.Read");

      // A negative percentage is refused with a message and nothing changes.
      Prompted(new AdjustTimeGroupActionHandler(), "-1", view);
      Assert.Equal("The time must be a percentage of zero or more.", myMessages.Last());
      Prompted(new AdjustTimeGroupActionHandler(), "50", view);
      // Setting Read to 50% turns its 500 into 250, so its callers lose 250 each: Main and Thread
      // 1 drop to 450 and app to 750, and percentages are now of 750, so 450 is 60.00% and 250 is
      // 33.33%.
      Assert.Equal(new[] {"100.00% app - 0.75 ms, 1 calls", "60.00% Thread 1 (Main) - 0.45 ms, 1 calls"}, Texts(view).Take(2));
      Assert.Contains("33.33% System.IO.File.Read - 0.25 ms, 3 calls", Texts(view));
      // Flushing drops the adjustments, and app shows its recorded 1 ms again.
      new FlushAdjustmentsActionHandler().Execute(myViewer.Context(), null);
      Assert.Equal("100.00% app - 1 ms, 1 calls", Texts(view)[0]);
    }

    [Fact]
    public void OpenInTimelineViewerIsOfferedForTheOpenSnapshot()
    {
      Assert.True(new OpenInTimelineViewer().Update(Context(null), new ActionPresentation(), null));
      // With no snapshot open the action is disabled.
      myViewer.Manager.Close();
      Assert.False(new OpenInTimelineViewer().Update(Context(null), new ActionPresentation(), null));
    }

    [Fact]
    public void AFocusedCallWithoutSourceInfoShowsNoSourceAndCannotBeOpenedInVisualStudio()
    {
      var view = View();
      var window = myViewer.Shell.GetComponent<SourceViewWindow>();
      // The window follows this view's focus until the test's lifetime ends.
      window.Follow(myLifetime.Lifetime, view);
      var context = myViewer.Context();

      Assert.True(new SourceViewWindowActionHandler().Update(context, new ActionPresentation(), null));
      new SourceViewWindowActionHandler().Execute(context, null);
      view.FocusedNode = Row(view, "My.Program.Main");
      // The focus change reaches the window through queued work, which runs here.
      myViewer.RunQueued();

      Assert.True(window.ToolWindowInstance.Visible.Value);
      Assert.Equal("My.Program.Main", window.Title.Value);
      Assert.True(window.IsErrorPanelVisible.Value);
      Assert.Equal("No source code available", window.ErrorPanel.Reason);
      Assert.NotNull(context.TryGetComponent<OpenInVisualStudioComponent>());
      // The component is present, but the action is disabled because the focused call has no
      // source location.
      Assert.False(new OpenFileInVisualStudioActionHandler().Update(context, new ActionPresentation(), null));
    }

    /// <summary>
    /// Empty stubs passed to PromptWinFormHelper in Prompted.
    /// </summary>
    private sealed class NoMainWindow : IMainWindow
    {
    }

    private sealed class NoHooks : IWindowsHookManager
    {
    }
  }
}
