/*
 * Builds the main window's dock layout content in the timeline product zone. Each piece of content
 * passed to WrapContent is wrapped in a MainContentWrapperVm, together with the snapshot tab
 * manager, the undo/redo view model and optional migration warning data. The constructor only
 * stores these dependencies; they are read later, each time content is wrapped.
 */
using JetBrains.Annotations;
using JetBrains.Application;
using JetBrains.Application.BuildScript.Application.Zones;
using JetBrains.Application.Components;
using JetBrains.Application.Parts;
using JetBrains.Application.Threading;
using JetBrains.Common.Util.DataPipes;
using JetBrains.DotTrace.ViewModel;
using JetBrains.DotTrace.ViewModel.UndoRedo;
using JetBrains.Lifetimes;
using JetBrains.Standalone.Shell.Avalonia.Layout.Docking;
using JetBrains.Timeline.Standalone;
using JetBrains.Timeline.Standalone.Avalonia.Components;
using JetBrains.TimelineViewer.Avalonia.Product;

namespace JetBrains.TimelineViewer.Avalonia.Components
{
  [ShellComponent(Instantiation.DemandAnyThreadSafe)]
  [ZoneMarker(typeof(ITimelineProductZone))]
  public class ViewerMainWindowLayoutContentProvider : DockLayoutContentManager
  {
    private SnapshotStateTabManagerComponent mySnapshotSelector;
    private IUndoRedoVm myUndoRedoVm;
    /// <summary>
    /// May be null, as the constructor parameter allows.
    /// </summary>
    private ILazy<IViewerMigrationWarningViewModelBuilder> myLegacyAnnouncement;

    public ViewerMainWindowLayoutContentProvider(
      Lifetime lifetime,
      SnapshotStateTabManagerComponent snapshotSelector,
      IUndoRedoVm undoRedoVm,
      IThreading threading,
      [CanBeNull] ILazy<IViewerMigrationWarningViewModelBuilder> legacyAnnouncement) : base(lifetime, threading)
    {
      mySnapshotSelector = snapshotSelector;
      myUndoRedoVm = undoRedoVm;
      myLegacyAnnouncement = legacyAnnouncement;
    }

    protected override object WrapContent(object content)
    {
      // The null-conditional chain passes null as warning data when either the lazy or its
      // resolved builder is null, instead of throwing.
      return new MainContentWrapperVm(myLegacyAnnouncement?.Value?.Data, mySnapshotSelector, myUndoRedoVm, content);
    }
  }
}
