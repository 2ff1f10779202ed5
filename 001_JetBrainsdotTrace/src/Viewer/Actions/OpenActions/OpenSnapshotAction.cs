/*
 * Always-enabled Open Snapshot action. It shows the open dialog from ISnapshotManagerUi; a null
 * path ends the action with nothing opened. A path that SnapshotFormatHelpers recognises as a
 * timeline snapshot goes to OpenSnapshotUtil for an external viewer, with the ViewerOpenDialog
 * reason. Any other path is opened in place by SnapshotOpener.
 */
using JetBrains.Application.DataContext;
using JetBrains.Application.UI.ActionsRevised.Menu;
using JetBrains.Application.UI.ActionSystem.ActionsRevised.Menu;
using JetBrains.Application.UI.Actions;
using JetBrains.Common.SnapshotManagement.Statistics;
using JetBrains.Common.Util.Shell.Viewers;
using JetBrains.DotTrace.DataStructures;
using JetBrains.DotTrace.Features.Util;
using JetBrains.dotTrace.SnapshotsManagement;
using JetBrains.dotTrace.SnapShotViews.Performance.Resources;
using JetBrains.dotTrace.Viewer.Components;
using JetBrains.dotTrace.Viewer.Impl;
using JetBrains.Profiler.Resources;
using JetBrains.Application.Threading;
using JetBrains.Application.UI.Resources;
using JetBrains.DotTrace.Features.TestRunner;

namespace JetBrains.dotTrace.Viewer.Actions.OpenActions
{
  [Action("Open Snapshot", Icon = typeof(DotTraceLegacyThemedIcons.OpenSnapshot), Id = 128,
        IdeaShortcuts = new[] { "Control+O" }, VsShortcuts = new[] { "Control+O" })]
  public class OpenSnapshotAction : IExecutableAction
  {
    // String identifier kept separately from the numeric Id given in the Action attribute.
    public const string Id = "OpenSnapshot";

    public bool Update(IDataContext context, ActionPresentation presentation, DelegateUpdate nextUpdate) => true;

    public void Execute(IDataContext context, DelegateExecute nextExecute)
    {
      var snapshotManagerUi = context.GetComponent<ISnapshotManagerUi>();
      var snapshotOpener = context.GetComponent<SnapshotOpener>();
      var path = snapshotManagerUi.OpenSnapshotDialog();
      // Null is taken as no file chosen.
      if (path != null)
      {
        // Timeline snapshots are routed away from SnapshotOpener; OpenInExternalViewerOrShowError
        // either opens them externally or reports an error.
        if (SnapshotFormatHelpers.IsTimelineSnapshot(path))
        {
          context.GetDotTraceComponent<OpenSnapshotUtil>()
            .OpenInExternalViewerOrShowError(path, null, SnapshotOpenReason.ViewerOpenDialog.ToString());
        }
        else
          snapshotOpener.Open(path, null, "int");
      }
    }
  }
}
