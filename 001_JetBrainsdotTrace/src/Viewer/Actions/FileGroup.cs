/*
 * Declares the File menu group as three runs of items split by Separator parameters: open, export
 * and close a snapshot; then compare snapshots; then close the profiler. The constructor body is
 * empty because the parameter list itself states the contents.
 */
namespace JetBrains.dotTrace.Viewer.Actions
{
    using JetBrains.Application.UI.ActionSystem.ActionsRevised.Menu;
    using JetBrains.dotTrace.Viewer.Actions.DiffAction;
    using JetBrains.dotTrace.Viewer.Actions.OpenActions;

    [ActionGroup(ActionGroupInsertStyles.InsertAround, Text = "&File", Id = 9322)]
    public class FileGroup : IAction
    {
        public FileGroup(
            OpenSnapshotAction openSnapshot,
            ExportSnapshotActionHandler saveSnapshot,
            CloseSnapshotActionHandler closeSnapshot,
            Separator sep1,
            CompareSnapshotsActionHandler compareSnapshots,
            Separator sep2,
            CloseProfilerActionHandler closeProfiler)
        {
        }
    }
}
