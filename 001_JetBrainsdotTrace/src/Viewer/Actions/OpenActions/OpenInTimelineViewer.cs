/*
 * Menu action that opens the current snapshot's index file in TimelineWpfSnapshotViewer. It is
 * marked with IInternalVisibilityZone and placed in FileGroup before the Exit action. Update
 * enables it only when both a snapshot and the viewer component are present.
 */
using JetBrains.Application.BuildScript.Application.Zones;
using JetBrains.Application.DataContext;
using JetBrains.Application.UI.ActionsRevised.Menu;
using JetBrains.Application.UI.ActionSystem.ActionsRevised.Menu;
using JetBrains.Common.Util.Shell;
using JetBrains.Common.Util.Shell.ViewerHelpers;
using JetBrains.Common.Util.Shell.Viewers;
using JetBrains.DotTrace.Features.ApiForIdea.PlatformManagerActions;
using JetBrains.DotTrace.Features.ShellComponentsViewerOpener;
using JetBrains.dotTrace.Snapshot.Performance.Data;
using JetBrains.dotTrace.SnapShotApi.Performance;
using JetBrains.dotTrace.Viewer.Impl;
using JetBrains.Profiler.Resources;
using Actions = JetBrains.UI.Resources.Strings.Actions;
using JetBrains.Application.UI.Actions;
using JetBrains.Application.StdApplicationUI;
using JetBrains.Application.Threading;
using JetBrains.Application.UI.Resources;
using JetBrains.DotTrace.Features.TestRunner;

namespace JetBrains.dotTrace.Viewer.Actions.OpenActions
{
  [Action("Open in Timeline Viewer")]
  [ZoneMarker(typeof(IInternalVisibilityZone))]
  public class OpenInTimelineViewer : IExecutableAction, IInsertBefore<FileGroup, CloseProfilerActionHandler>
  {
    public bool Update(IDataContext context, ActionPresentation presentation, DelegateUpdate nextUpdate)
    {
      return context.GetData(DataConstants.Snapshot) != null
             && context.TryGetComponent<TimelineWpfSnapshotViewer>() != null;
    }

    public void Execute(IDataContext context, DelegateExecute nextExecute)
    {
      var snapshot = context.GetData(DataConstants.Snapshot);
      // GetComponent is used without a null check because Update already confirmed via
      // TryGetComponent that the viewer exists.
      var timelineViewer = context.GetComponent<TimelineWpfSnapshotViewer>();
      // Only the index file is passed; both remaining arguments are null.
      timelineViewer.Open(snapshot.IndexFile, null, null);
    }
  }
}
