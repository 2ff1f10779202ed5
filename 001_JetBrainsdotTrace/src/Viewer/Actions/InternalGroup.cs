/*
 * Declares an Internal menu of diagnostic commands. IInsertLast places it after the other entries
 * of the main menu, and its ZoneMarker ties it to the internal visibility zone.
 */
namespace JetBrains.dotTrace.Viewer.Actions
{
    using JetBrains.Application.BuildScript.Application.Zones;
    using JetBrains.Application.Diagnostics;
    using JetBrains.Application.UI.ActionSystem.ActionsRevised.Menu;
    using JetBrains.dotTrace.Starter.Actions;
    using JetBrains.dotTrace.Viewer.Actions.Internal;
    using JetBrains.UI.ActionSystem.Actions.Internal;
    using JetBrains.UI.Settings.Browser.Actions;

    [ZoneMarker(typeof (IInternalVisibilityZone))]
    [ActionGroup(ActionGroupInsertStyles.InsertAround, Text = "Intern&al", Id = 7013)]
    public class InternalGroup : IAction, IInsertLast<DotTraceMainMenuGroup>
    {
        /// <summary>
        /// The fourteen parameters, none used in the body, are the menu items in order. No
        /// Separator is taken, so all the commands form one unbroken list, covering node offsets,
        /// snapshot structure checks, backtraces, settings, thread tabs and focus monitoring.
        /// </summary>
        public InternalGroup(
            FindByNodeOffsetActionHandler findByNodeOffset,
            OpenByNodeOffsetActionHandler openByNodeOffset,
            DebugDumpFoldContentActionHandler debugDumpFoldContent,
            DumpChildrenOffsetsActionHandler dumpChildrenOffsets,
            ShowNodeSsCounterAction showNodeSsCounter,
            ThrowExceptionAction throwException,
            DebugCheckSnapshotStructureActionHandler debugCheckSnapshotStructure,
            DebugCheckSigtreeActionHandler debugCheckSigtree,
            ToggleBacktracesModeActionHandler toggleBacktracesMode,
            FlushAdjustmentsActionHandler flushAdjustments,
            SettingsStoreViewAction settingsStoreView,
            CreateThreadTabActionHandler createThreadTab,
            ShowSignatureByFuidActionHandler showSignatureByFuid,
            FocusMonitorAction focusMonitor)
        {
        }
    }
}
