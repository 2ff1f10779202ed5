using System;
using System.IO;
using System.Linq;
using JetBrains.Application.DataContext;
using JetBrains.Application.UI.Actions;
using JetBrains.dotTrace.Snapshot.Performance.Section;
using JetBrains.dotTrace.SnapShotApi.Components;
using JetBrains.dotTrace.SnapShotApi.Performance;
using JetBrains.dotTrace.SnapShotViews.Model;
using JetBrains.dotTrace.SnapShotViews.Performance.PerformanceTab;
using JetBrains.dotTrace.SnapShotViews.Performance.TreeViews;
using JetBrains.dotTrace.TreeControl;
using JetBrains.dotTrace.Viewer.SourceView;
using JetBrains.Lifetimes;
using JetBrains.SourceView.SourceModel.ToolWindow;
using JetBrains.SourceView.ViewModels.Actions;
using JetBrains.SourceView.ViewModels.ShellComponents;
using Tests.TreeControl;
using Xunit;

namespace Tests.PerformanceViewer
{
  /// <summary>
  /// The source view window and the Edit menu's "open in Visual Studio" on the focused call of an
  /// opened snapshot, with the source view's components as the viewer's shell joins them.
  /// </summary>
  [Collection("Viewer")]
  public class SourceViewTests : IDisposable
  {
    private readonly string myFolder = Path.Combine(Path.GetTempPath(), "viewer-test-" + Guid.NewGuid().ToString("N"));
    private readonly Viewer myViewer = new Viewer();
    private readonly LifetimeDefinition myLifetime = new LifetimeDefinition();

    public void Dispose()
    {
      myLifetime.Terminate();
      myViewer.Dispose();
      Directory.Delete(myFolder, true);
    }

    [Fact]
    public void AFocusedCallWithoutSourceInfoShowsNoSourceAndCannotBeOpenedInVisualStudio()
    {
      myViewer.Manager.Open(Viewer.WriteSnapshot(Path.Combine(myFolder, "s.dtp"), nodes: new[]
        {new CallTreeRecord(-1, "app", 1000, 1), new CallTreeRecord(0, "My.Program.Main", 700, 1)}), null, "test");
      var snapshot = (PerformanceSnapshot) myViewer.Manager.CurrentSnapshot.Value;
      Display.Ensure();
      var view = new CallTreeView(myLifetime.Lifetime, snapshot.ComponentContainer.GetComponent<PerformanceTabTracker>().ActiveTabDataSink.Value.TabRoot,
        myViewer.Shell.GetComponent<IFiltersManager>(), snapshot.ComponentContainer.GetComponent<SystemModulesSnapshotComponent>());
      var window = myViewer.Shell.GetComponent<SourceViewWindow>();
      window.Follow(myLifetime.Lifetime, view);
      var context = myViewer.Context();

      Assert.True(new SourceViewWindowActionHandler().Update(context, new ActionPresentation(), null));
      new SourceViewWindowActionHandler().Execute(context, null);
      view.FocusedNode = ((AbstractTreeNode) view.FocusedNode).Children.Cast<AbstractTreeNode>().Single();
      myViewer.RunQueued();

      Assert.True(window.ToolWindowInstance.Visible.Value);
      Assert.Equal("My.Program.Main", window.Title.Value);
      Assert.True(window.IsErrorPanelVisible.Value);
      Assert.Equal("No source code available", window.ErrorPanel.Reason);
      Assert.NotNull(context.TryGetComponent<OpenInVisualStudioComponent>());
      Assert.False(new OpenFileInVisualStudioActionHandler().Update(context, new ActionPresentation(), null));
    }
  }
}
