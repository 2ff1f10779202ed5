/*
 * Builds the viewer's component shell with a given command line and checks what its components
 * expose: the main window content, tabs opened from a snapshot's saved states, console messages
 * for unreadable or missing files, tab commands written back to the states file, and file icons.
 * Each test instance owns a lifetime, a temporary folder and a threading object. Dispose ends the
 * lifetime and then deletes the folder. Start must run before any helper that reads myShell. Pump
 * lets actions queued on the main loop run, and the tests call it after Clone and AddNew before
 * they assert.
 */
using System;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using JetBrains.Application.BuildScript.Application;
using JetBrains.Application.Components;
using JetBrains.Application.Environment;
using JetBrains.Application.Environment.HostParameters;
using JetBrains.Application.Hosting;
using JetBrains.Application.Threading;
using JetBrains.Application.UI.Icons.Shell;
using JetBrains.Application.UI.Tabs;
using JetBrains.DotTrace.ViewModel;
using JetBrains.DotTrace.ViewModel.UndoRedo;
using JetBrains.Lifetimes;
using JetBrains.Profiler.Snapshot.Interface;
using JetBrains.Profiler.Snapshot.Storage;
using JetBrains.Profiler.Snapshot.Storage.Sections;
using JetBrains.Timeline.Standalone.Avalonia.Components;
using JetBrains.Timeline.Standalone.Product.Components;
using JetBrains.TimelineViewer.Avalonia.BuildScript;
using JetBrains.TimelineViewer.Avalonia.Components;
using JetBrains.TimelineViewer.Avalonia.Product;
using JetBrains.Util;
using Xunit;

namespace Tests.TimelineViewer
{
  /// <summary>
  /// The viewer's components as its host joins them; the test runs their main loop in steps.
  /// </summary>
  public class TimelineViewerTests : IDisposable
  {
    private readonly LifetimeDefinition myLifetime = new LifetimeDefinition();
    /// <summary>
    /// A unique folder per test instance keeps the fixed snapshot name app.dtt from colliding
    /// between tests.
    /// </summary>
    private readonly string myFolder = Path.Combine(Path.GetTempPath(), "viewer-test-" + Guid.NewGuid().ToString("N"));
    private readonly JetThreading myThreading = new JetThreading();
    /// <summary>
    /// Start assigns this field, so IsUndoRedoVisible and the component lookups are only valid
    /// after Start.
    /// </summary>
    private ComponentContainer myShell;

    public TimelineViewerTests() => Directory.CreateDirectory(myFolder);

    public void Dispose()
    {
      // The shell was created on this lifetime, so terminating it ends the shell before its
      // snapshot files are removed.
      myLifetime.Terminate();
      Directory.Delete(myFolder, true);
    }

    private SnapshotStateTabManagerComponent Start(params string[] arguments)
    {
      // The arguments reach the viewer through a ProductCommandLine supplied by a custom component
      // mixin. Calling Start again replaces this field with a new shell on the same lifetime.
      myShell = JetHost.New
        .OnPackagesInFlatFolderOfAssembly(typeof(TimelineViewerTests).Assembly)
        .Hosted(HostInfo.CreateForCurrentWave("dotTraceViewer"))
        .InEnvironmentZone<IAvaloniaTimelineEnvironmentZone>()
        .CustomAdd(new CustomComponentHostMixin(() => new ProductCommandLine(arguments)))
        .CreateShell(myLifetime.Lifetime, myThreading);
      return myShell.GetComponent<SnapshotStateTabManagerComponent>();
    }

    private string Snapshot(params string[] states)
    {
      // Every call writes the same path, so a second call in one test overwrites the first
      // snapshot.
      var path = Path.Combine(myFolder, "app.dtt");
      using (var writer = SnapshotUtil.Create(FileSystemPath.Parse(path), SnapshotUtil.TimelineMagic))
      {
        writer.AddSection(ExecutionSectionType.Info, 1, new SnapshotInfoSection {FileName = "app", ProfilingType = "Timeline"}.Write);
        // The single thread event has id 7 and name "main", and it ends at 5 ms. The row name
        // "Thread 7 (main)" checked below comes from it.
        writer.AddSection(ExecutionSectionType.TimelineEvents, 1, w => TimelineEventsSection.Write(w,
          new[] {new TimelineThreadEvent {ThreadId = 7, Name = "main", End = TimeSpan.FromMilliseconds(5)}}));
      }
      // States go one per line into a sibling ".states" file. With no states no file is written,
      // and the tab test later reads a file that the viewer itself produced.
      if (states.Length > 0) File.WriteAllLines(path + ".states", states);
      return path;
    }

    /// <summary>
    /// Runs the actions queued on the main loop for a moment.
    /// </summary>
    private void Pump()
    {
      var step = new LifetimeDefinition();
      // Ends the step lifetime after 100 ms, so the dispatcher call below processes queued work
      // for about that long and then returns.
      myThreading.QueueAt(myLifetime.Lifetime, "Step", TimeSpan.FromMilliseconds(100), step.Terminate);
      myThreading.Dispatcher.Run(step.Lifetime);
    }

    private string[] Titles(SnapshotStateTabManagerComponent tabs) => tabs.Documents.Select(d => d.Title.Value).ToArray();

    private bool IsUndoRedoVisible() => myShell.GetComponent<IUndoRedoVm>().IsVisible.Value;

    [Fact]
    public void StartWrapsTheWindowsContent()
    {
      var tabs = Start();

      var dock = myShell.GetComponent<ActiveSnapshotDock>();
      // The content provider is expected to return the wrapper view model for the dock, so the
      // cast doubles as a check.
      var content = (MainContentWrapperVm) myShell.GetComponent<ViewerMainWindowLayoutContentProvider>().GetContent(dock);
      Assert.Same(tabs, content.Documents);
      Assert.Same(dock, content.Content);
      Assert.Empty(tabs.Documents);
    }

    [Fact]
    public void SnapshotOpensOneTabPerSavedStateAndSelectingLoadsTheState()
    {
      // "# Before" and "# After" become the two tab titles, and "Thread 7" sits under the first
      // state. The test expects undo/redo to be visible on the first tab and hidden once the
      // second tab is selected.
      var tabs = Start(Snapshot("# Before", "Thread 7", "# After"), "/Reason=AbAfterProfiling");

      Assert.Equal(new[] {"Before", "After"}, Titles(tabs));
      Assert.Same(tabs.Documents[0], tabs.SelectedDocument.Value);
      Assert.Contains(myShell.GetComponent<ActiveSnapshotDock>().View.Value.Rows, r => r.Name == "Thread 7 (main)");
      Assert.True(IsUndoRedoVisible());

      tabs.Documents[1].Select();

      Assert.Same(tabs.Documents[1], tabs.SelectedDocument.Value);
      Assert.False(IsUndoRedoVisible());
    }

    [Fact]
    public void FileThatIsNoSnapshotOrMissingGivesMessage()
    {
      // The file has the snapshot extension but plain text content, so opening it fails.
      var text = Path.Combine(myFolder, "notes.dtt");
      File.WriteAllText(text, "not a snapshot");
      var output = new StringWriter();
      var console = Console.Out;
      // Console output is captured to read the messages. The finally block restores it even when
      // an assert fails.
      Console.SetOut(output);
      try
      {
        Assert.Empty(Start(text).Documents);
        Assert.Empty(Start(Path.Combine(myFolder, "missing.dtt")).Documents);
      }
      finally
      {
        Console.SetOut(console);
      }
      Assert.Contains($"Cannot open '{text}'", output.ToString());
      Assert.Contains("missing.dtt", output.ToString());
    }

    [Fact]
    public void TabCommandsCloneAddCloseRenameAndMoveStates()
    {
      var snapshot = Snapshot();
      var tabs = Start(snapshot);
      var first = tabs.Documents[0];

      // The first tab is closed and its view model is reused by Clone below. The trace afterwards
      // is State 1, 2, 3, with the last added tab selected.
      tabs.Close(first);
      Assert.Single(tabs.Documents);

      tabs.Clone(first);
      Pump();
      tabs.AddNew();
      Pump();
      Assert.Same(tabs.Documents[2], tabs.SelectedDocument.Value);
      Assert.Equal(new[] {"State 1", "State 2", "State 3"}, Titles(tabs));

      // A blank title is set before the real one, and only the final value is checked.
      tabs.Documents[1].Title.Value = " ";
      tabs.Documents[1].Title.Value = "Renamed";
      Assert.Equal("Renamed", tabs.Documents[1].Title.Value);

      ((ObservableCollection<SnapshotStateTabVm>) tabs.Documents).Move(2, 0);
      // The states file follows tab order and stores each title behind "# ".
      Assert.Equal(new[] {"# State 3", "# State 1", "# Renamed"}, File.ReadAllLines(snapshot + ".states"));

      // Trace: [3, 1, Renamed] becomes [3, 1], then [1] after closing left of index 1. AddNew
      // gives [1, 2], and keeping index 1 leaves [State 2].
      tabs.CloseAllToTheRight(tabs.Documents[1]);
      Assert.Equal(new[] {"State 3", "State 1"}, Titles(tabs));
      tabs.CloseAllToTheLeft(tabs.Documents[1]);
      Assert.Equal(new[] {"State 1"}, Titles(tabs));
      tabs.AddNew();
      Pump();
      tabs.CloseAllExcept(tabs.Documents[1]);
      Assert.Equal(new[] {"State 2"}, Titles(tabs));

      // Closing the active document window empties the tabs, clears the dock view and shows the
      // migration warning.
      myShell.GetComponent<IActiveDocumentWindowProvider>().ActiveDocumentWindow.Value.Close();
      Assert.Empty(tabs.Documents);
      Assert.Null(myShell.GetComponent<ActiveSnapshotDock>().View.Value);
      Assert.True(myShell.GetComponent<IViewerMigrationWarningViewModelBuilder>().Data.IsVisible.Value);
    }

    [Fact]
    public void SnapshotFileTypesHaveTheViewerIcons()
    {
      Start();
      var icons = myShell.GetComponent<ICustomShellFileIconProvider>();

      // The upper-case ".DTT" is expected to match, so the lookup is case-insensitive.
      Assert.NotNull(icons.TryGetIconData(new ShellFileIconId(".DTT")));
      Assert.NotNull(icons.TryGetIconData(new ShellFileIconId(".dmw")));
      Assert.Null(icons.TryGetIconData(new ShellFileIconId(".txt")));
    }
  }
}
