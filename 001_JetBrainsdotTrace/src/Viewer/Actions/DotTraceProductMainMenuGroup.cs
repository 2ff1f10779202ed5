/*
 * Declares the viewer's two top-level containers. The main menu holds the File, Edit, View and
 * Help groups, and is inserted first into DotTraceMainMenuGroup. The main toolbar holds the open,
 * export, zero-percent, find and compare commands, and is inserted first into
 * DotTraceMainToolbarGroup.
 */
namespace JetBrains.dotTrace.Viewer.Actions
{
    using JetBrains.Application.UI.ActionSystem.ActionsRevised.Menu;
    using JetBrains.dotTrace.Starter.Actions;
    using JetBrains.dotTrace.Viewer.Actions.DiffAction;
    using JetBrains.dotTrace.Viewer.Actions.OpenActions;
    using JetBrains.dotTrace.SnapShotViews.Performance.Actions;
    using JetBrains.dotTrace.SnapShotViews.Performance.Actions.Search;

    [ActionGroup(ActionGroupInsertStyles.HardConstraintFirstPossible)]
    public class DotTraceProductMainMenuGroup : IAction, IInsertFirst<DotTraceMainMenuGroup>
    {
        public DotTraceProductMainMenuGroup(FileGroup file, EditMenuGroup edit, ViewActionGroup view, DotTraceHelpActionGroup help)
        {
        }
    }

    /// <summary>
    /// The toolbar reuses ShowHideZeroPercentActionHandler and FindFunctionByNameActionHandler,
    /// which also appear in the View and Edit menus, so a change to either handler shows in both
    /// places.
    /// </summary>
    [ActionGroup(ActionGroupInsertStyles.HardConstraintFirstPossible)]
    public class DotTraceProductMainToolbarGroup : IAction, IInsertFirst<DotTraceMainToolbarGroup>
    {
        public DotTraceProductMainToolbarGroup(
            OpenSnapshotAction open,
            ExportSnapshotActionHandler save,
            ShowHideZeroPercentActionHandler zeroPercent,
            FindFunctionByNameActionHandler find,
            CompareSnapshotsActionHandler compare)
        {
        }
    }
}
