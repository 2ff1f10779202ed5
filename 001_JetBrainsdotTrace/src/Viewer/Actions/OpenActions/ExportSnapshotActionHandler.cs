/*
 * Save action with two behaviours, chosen by whether the recent-snapshot entry is temporary. For a
 * temporary entry, Execute runs Save As through ISnapshotManager. Its callback locks the snapshot
 * to the chosen path and marks the recent entry as saved. For a saved entry, it locates the index
 * file through ICommonLocateFile, and Update renames the action to that component's locate text.
 * Update requires a snapshot, a recent entry and a structure validator that reports the snapshot
 * valid.
 */
using JetBrains.Application;
using JetBrains.Application.Components;
using JetBrains.Application.DataContext;
using JetBrains.Application.UI.ActionsRevised.Menu;
using JetBrains.Application.UI.ActionSystem.ActionsRevised.Menu; 
using JetBrains.Application.UI.Controls.FileSystem;
using JetBrains.Common.SnapshotManagement;
using JetBrains.DotTrace.DataStructures;
using JetBrains.DotTrace.Features.TestRunner;
using JetBrains.dotTrace.SnapshotsManagement;
using JetBrains.dotTrace.SnapShotApi;
using JetBrains.dotTrace.SnapShotApi.Performance;
using JetBrains.dotTrace.SnapShotApi.Performance.Performance;
using JetBrains.dotTrace.SnapShotViews.Performance;
using JetBrains.dotTrace.SnapShotViews.Performance.Resources;
using JetBrains.ProjectModel.UI.Controls.FileSystem;
using JetBrains.UI.Resources.Texts;
using JetBrains.Profiler.Resources;
using JetBrains.Application.UI.Actions;
using JetBrains.Application.Threading; 
using JetBrains.Application.UI.Resources;

namespace JetBrains.dotTrace.Viewer.Actions.OpenActions
{
  [Action(typeof(UITexts), "Profiler_SaveSnapshot_ActionText", Id = 7850,
      Icon = typeof(DotTraceLegacyThemedIcons.SaveSnapshot),
      IdeaShortcuts = new[] { "Control+S" },
      VsShortcuts = new[] { "Control+S" })]
  public class ExportSnapshotActionHandler : IExecutableAction
  {
    public bool Update(IDataContext context, ActionPresentation presentation,
        DelegateUpdate nextUpdate)
    {
      var snapshot = context.GetData(DataConstants.Snapshot);
      if (snapshot == null)
        return false;

      var recentSnapshotItem = context.GetData(DataConstants.RecentSnapshot);
      if (recentSnapshotItem == null)
        return false;

      // A missing validator is treated the same as an invalid snapshot, so the action is disabled.
      var validator = snapshot.ComponentContainer.TryGetComponent<ISnapshotStructureValidator>();
      if (validator == null || !validator.IsSnapshotValid)
        return false;

      // Only the non-temporary path needs ICommonLocateFile. Without it the action is disabled;
      // with it, the menu text becomes the locate action name instead of Save.
      if (!recentSnapshotItem.IsTemporary.Value)
      {
        var locateFile = context.TryGetComponent<ICommonLocateFile>();
        if (locateFile == null)
          return false;

        presentation.Text = locateFile.LocateActionName();
      }

      return true;
    }

    public void Execute(IDataContext context, DelegateExecute nextExecute)
    {
      var snapshot = context.GetData(DataConstants.Snapshot);
      if (snapshot == null)
        return;

      var recentSnapshotItem = context.GetData(DataConstants.RecentSnapshot);
      if (recentSnapshotItem == null)
        return;

      // Execute does not re-check the validator; it relies on Update having done so.
      if (recentSnapshotItem.IsTemporary.Value)
      {
        // The callback receives the path the user saved to; CreateExportFileName supplies the
        // suggested file name for the dialog.
        context.GetComponent<ISnapshotManager>().SaveSnapshotAs(snapshot,
          savedSnapshotPath =>
              {
                // The snapshot is locked to the new path before the recent-snapshots storage
                // records it as saved.
                snapshot.LockWithMe(savedSnapshotPath);
                var recentSnapshotsStorage = context.GetDotTraceComponent<IRecentSnapshotsStorage>();
                recentSnapshotsStorage.TrySetSnapshotAsSaved(recentSnapshotItem, savedSnapshotPath);
              }, recentSnapshotItem.CreateExportFileName());
      }
      else
      {
        var commonLocateFile = context.TryGetComponent<ICommonLocateFile>();
        if (commonLocateFile == null)
          return;
        // Passes the entry's current IndexFilePath value, which is the file the locate component
        // reveals.
        commonLocateFile.LocateFile(recentSnapshotItem.IndexFilePath.Value);
      }
    }
  }
}
