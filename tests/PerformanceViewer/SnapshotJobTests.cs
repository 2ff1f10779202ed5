/*
 * Drives the standalone performance viewer's snapshot commands end to end. Each test builds a
 * fresh Viewer, writes snapshot files under a name unique to the test instance, and runs action
 * handlers against a data context taken from the viewer's shell. The Dialogs object answers open
 * and save prompts from OpenTarget and SaveTarget, and yes/no answers are fed by replacing Console
 * input before a handler runs. Assertions then read the manager's current snapshot, files on disk,
 * the layout mode, the published properties file or exception data. Dispose ends the viewer and
 * deletes every file carrying the test's unique prefix.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using JetBrains.Application.Shell;
using JetBrains.Application.UI.Actions;
using JetBrains.Application.UI.ActionSystem.ActionsRevised.Menu;
using JetBrains.dotTrace.ShellBase.ProductZone;
using JetBrains.Common.SnapshotManagement;
using JetBrains.Common.UI.Shell.Standalone.TabLayout;
using JetBrains.dotTrace.Snapshot.Performance.Section;
using JetBrains.dotTrace.SnapShotApi.Performance;
using JetBrains.dotTrace.SnapshotsManagement;
using JetBrains.dotTrace.Viewer.Actions.OpenActions;
using JetBrains.dotTrace.Viewer.Components;
using JetBrains.dotTrace.Viewer.Components.TabLayout;
using JetBrains.dotTrace.Viewer.Impl;
using JetBrains.DotTrace.Features.ShellComponents.BothSides.Settings;
using JetBrains.DotTrace.Features.ShellComponents.ViewerSide.Settings;
using JetBrains.Util;
using Xunit;

namespace Tests.PerformanceViewer
{
  /// <summary>
  /// The File menu's commands on a snapshot, the layout by state, publishing to other viewers and
  /// the passive services.
  /// </summary>
  [Collection("Viewer")]
  public class SnapshotJobTests : IDisposable
  {
    /// <summary>
    /// xUnit builds one class instance per test, so each test gets its own GUID; this keeps file
    /// names from clashing and lets Dispose find exactly this test's files by prefix.
    /// </summary>
    private readonly string myName = "viewer-test-" + Guid.NewGuid().ToString("N");
    private readonly Viewer myViewer = new Viewer();

    public void Dispose()
    {
      // The viewer's lifetime ends first. Then any file whose name starts with myName is removed
      // from both folders that Temporary and Saved write to, which covers the "-saved" copy too.
      myViewer.Dispose();
      foreach (var folder in new[] {SnapshotManager.TemporarySnapshotsFolder.FullPath, Path.GetTempPath()})
        foreach (var file in Directory.GetFiles(folder, myName + "*"))
          File.Delete(file);
    }

    /// <summary>
    /// Writes the default two-record snapshot into the manager's temporary snapshots folder, where
    /// the close and save tests expect it to count as temporary. Each call rewrites the same path.
    /// </summary>
    private FileSystemPath Temporary() => Viewer.WriteSnapshot(SnapshotManager.TemporarySnapshotsFolder.Combine(myName + ".dtp").FullPath);

    /// <summary>
    /// Only a path: nothing exists here until a save or WriteSnapshot targets it. It lies in the
    /// system temp folder, so Dispose's prefix search removes it.
    /// </summary>
    private FileSystemPath Saved => FileSystemPath.Parse(Path.Combine(Path.GetTempPath(), myName + "-saved.dtp"));

    /// <summary>
    /// Throws if the current snapshot is of another type. Yields null when none is open, because
    /// casting a null reference succeeds.
    /// </summary>
    private PerformanceSnapshot Current => (PerformanceSnapshot) myViewer.Manager.CurrentSnapshot.Value;

    [Fact]
    public void TheStartBringsUpTheViewerUnderTheActivatorsZones()
    {
      // The trait only supplies the main menu and toolbar action IDs; the checks below look up a
      // catalog type of that name that implements IAction without creating it.
      var trait = myViewer.Shell.GetComponent<IStandaloneApplicationTrait>();

      // The static constructor activated zones from IDotTraceEnvironmentZone, and the product zone
      // must be among the results.
      Assert.Contains(typeof(IDotTraceProductZone), Viewer.Catalog.ActiveZones);
      Assert.Contains(Viewer.Catalog.Types, t => t.Name == trait.MainMenuActionID && typeof(IAction).IsAssignableFrom(t));
      Assert.Contains(Viewer.Catalog.Types, t => t.Name == trait.MainToolbarActionID && typeof(IAction).IsAssignableFrom(t));
    }

    [Fact]
    public void OpenSnapshotOpensTheFileTheDialogGivesOnce()
    {
      // The fake open dialog returns this path every time it is asked.
      myViewer.Ui.OpenTarget = Temporary();

      new OpenSnapshotAction().Execute(myViewer.Context(), () => { });
      var opened = Current;
      // A second run with the same dialog answer must keep the first snapshot object current
      // instead of opening a new one, which Assert.Same checks below.
      new OpenSnapshotAction().Execute(myViewer.Context(), () => { });

      Assert.Equal(myViewer.Ui.OpenTarget, opened.IndexFile);
      Assert.Same(opened, Current);
    }

    [Fact]
    public void SaveCopiesATemporarySnapshotThenLocatesIt()
    {
      // Opens directly through the manager, bypassing the dialog; the second and third arguments
      // are passed as the other tests pass them.
      myViewer.Manager.Open(Temporary(), null, "int");
      myViewer.Ui.SaveTarget = Saved;
      var action = new ExportSnapshotActionHandler();
      var presentation = new ActionPresentation();
      // Update returning true means the export command is enabled; it is checked again after the
      // save, so saving must not disable it.
      Assert.True(action.Update(myViewer.Context(), presentation, () => false));

      action.Execute(myViewer.Context(), () => { });

      // A Continue probe result shows the copy at Saved is a loadable snapshot, not merely an
      // existing file.
      Assert.Equal(ProbingSnapshotReader.ProbeResult.Continue, new ProbingSnapshotReader().ProbeLoad(Saved));
      Assert.Equal(Saved, Current.LastSavedLocation);
      // After the save, the recent-snapshot entry in the data context is no longer marked
      // temporary.
      Assert.False(myViewer.Context().GetData(DataConstants.RecentSnapshot).IsTemporary.Value);
      Assert.True(action.Update(myViewer.Context(), presentation, () => false));
    }

    /// <summary>
    /// y saves then deletes the temporary files, n deletes them, an empty answer (Cancel) keeps the
    /// snapshot open; with auto-save nobody is asked and the files stay.
    /// </summary>
    [Theory]
    [InlineData("y", false, true, false, true)]
    [InlineData("n", false, true, false, false)]
    [InlineData("", false, false, true, false)]
    [InlineData("", true, true, true, false)]
    public void ClosingATemporarySnapshotAsksToSaveIt(string answer, bool autoSave, bool closed, bool temporaryKept, bool saved)
    {
      // The path is kept so its existence can be checked after closing.
      var temporary = Temporary();
      myViewer.Manager.Open(temporary, null, "int");
      myViewer.Ui.SaveTarget = Saved;
      // The auto-save setting is changed on the live shell component before closing, so the
      // handler reads the new value.
      myViewer.Shell.GetComponent<IDotTraceSnapshotsSettingsProvider>().IsAutoSaveEnabled.Value = autoSave;
      // The handler reads one line from Console input, and the trailing newline completes that
      // line.
      Console.SetIn(new StringReader(answer + Environment.NewLine));

      // Traced rows: with "y" and no auto-save, the snapshot closes, the temporary file is gone
      // and Saved exists. With "" and no auto-save, the snapshot stays open and the temporary file
      // stays.
      new CloseSnapshotActionHandler().Execute(myViewer.Context(), () => { });

      // Closed means the manager has no current snapshot.
      Assert.Equal(closed, myViewer.Manager.CurrentSnapshot.Value == null);
      Assert.Equal(temporaryKept, temporary.ExistsFile);
      Assert.Equal(saved, Saved.ExistsFile);
    }

    [Fact]
    public void ExitWaitsForTheTemporarySnapshotsAnswer()
    {
      myViewer.Manager.Open(Temporary(), null, "int");
      var exit = new CloseProfilerActionHandler();

      // An empty line cancels, so the exit must not end the shell's lifetime.
      Console.SetIn(new StringReader(Environment.NewLine));
      exit.Execute(myViewer.Context(), () => { });
      Assert.True(myViewer.Shutdown.ShellLifetime.IsAlive);

      // Answering "n" discards the temporary snapshot, and the same handler then completes the
      // exit, ending ShellLifetime.
      Console.SetIn(new StringReader("n" + Environment.NewLine));
      exit.Execute(myViewer.Context(), () => { });
      Assert.False(myViewer.Shutdown.ShellLifetime.IsAlive);
    }

    [Fact]
    public void TheLayoutFollowsTheSnapshotsState()
    {
      // The selector's value is a pair, and only its first part, the mode, is compared.
      var mode = myViewer.Shell.GetComponent<TabLayoutModeSelector>().CurrentLayoutMode;
      Assert.Equal(LayoutMode.Empty, mode.Value.First);

      myViewer.Manager.Open(Temporary(), null, "int");
      Assert.Equal(LayoutMode.Normal, mode.Value.First);

      // Both records take -1 as their first value, whereas the default tree's second record takes
      // 0. This snapshot still opens, but it must switch the layout to Error.
      myViewer.Manager.Open(Viewer.WriteSnapshot(Saved.FullPath, nodes: new[] {new CallTreeRecord(-1, "a", 1, 1), new CallTreeRecord(-1, "b", 1, 1)}), null, "int");
      Assert.Equal(LayoutMode.Error, mode.Value.First);

      // Closing from the Error state returns the layout to Empty.
      myViewer.Manager.Close();
      Assert.Equal(LayoutMode.Empty, mode.Value.First);
    }

    [Fact]
    public void TheSnapshotIsPublishedToOtherViewers()
    {
      // Each viewer process writes its state to a file named after its process id, in
      // ViewerInstances under the temp folder.
      var published = Path.Combine(Path.GetTempPath(), "ViewerInstances", Process.GetCurrentProcess().Id + ".properties");
      var snapshot = Temporary();
      // The second argument, "Run", is expected back as the Snapshot=Run line.
      myViewer.Manager.Open(snapshot, "Run", "int");

      // Subset only requires these four lines among those published; other lines may be present.
      Assert.Subset(File.ReadAllLines(published).ToHashSet(),
        new[] {"ViewerKind=Legacy", "Snapshot=Run", "SnapshotType=Sampling", "SnapshotFullPath=" + snapshot.FullPath}.ToHashSet());
      myViewer.Manager.Close();
      // No line may start with "Snapshot", which rules out Snapshot, SnapshotType and
      // SnapshotFullPath alike.
      Assert.DoesNotContain(File.ReadAllLines(published), line => line.StartsWith("Snapshot"));
    }

    [Fact]
    public void ASnapshotShownByAnotherViewerIsLeftToIt()
    {
      var snapshot = Temporary();
      // This file poses as another viewer process, 1.properties, that already shows the same full
      // path.
      var other = Path.Combine(Path.GetTempPath(), "ViewerInstances", "1.properties");
      File.WriteAllLines(other, new[] {"ViewerKind=Legacy", "SnapshotFullPath=" + snapshot.FullPath});
      try
      {
        // The opener returns false and leaves the snapshot to the other viewer, so nothing becomes
        // current here.
        Assert.False(myViewer.Shell.GetComponent<SnapshotOpener>().Open(snapshot));
        Assert.Null(myViewer.Manager.CurrentSnapshot.Value);
      }
      finally
      {
        // The name lacks myName's prefix, so Dispose would not remove it; the finally block
        // deletes it even when an assertion fails.
        File.Delete(other);
      }
    }

    [Fact]
    public void AnExceptionReportGetsTheOpenSnapshotsDetails()
    {
      var snapshot = Temporary();
      myViewer.Manager.Open(snapshot, null, "int");
      // A bare exception whose Data dictionary the provider fills with the open snapshot's details
      // as string values.
      var exception = new Exception();

      myViewer.Shell.GetComponent<StorageInfoExceptionReportDataProvider>().ProvideExceptionData(exception);

      // The values are joined without separators. "Command line: app -x" comes from the FileName
      // "app" and Arguments "-x" that WriteSnapshot stores, and "Is sampling: yes" from its
      // ProfilingType "Sampling".
      var details = string.Join("", exception.Data.Values.Cast<string>());
      Assert.Contains("Path: " + snapshot.FullPath, details);
      Assert.Contains("Is sampling: yes", details);
      Assert.Contains("Command line: app -x", details);
    }
  }
}
