namespace JetBrains.dotTrace.Viewer.Actions
{
    using JetBrains.Application.UI.ActionSystem.ActionsRevised.Menu;
    using JetBrains.Application.UI.Options.Actions;
    using JetBrains.dotTrace.SnapShotViews.Performance.Actions;
    using JetBrains.dotTrace.SnapShotViews.Performance.Overview.RealtimeChart;
    using JetBrains.dotTrace.SnapShotViews.Performance.Actions.Folding;
    using JetBrains.dotTrace.ViewingServices.ToolWindows;
    using JetBrains.dotTrace.SubsystemsManagement.Integration.Components;
    using JetBrains.SourceView.SourceModel.ToolWindow;

    /// <summary>
    /// View menu; the zero-percent toggle is listed here as well as on the toolbar.
    /// </summary>
    [ActionGroup(ActionGroupInsertStyles.InsertAround, Id = 6370, Text = "&View")]
    public class ViewActionGroup : IAction
    {
        /// <summary>
        /// Children appear in parameter order, with s1 to s3 drawing the dividers between sections.
        /// </summary>
        public ViewActionGroup(
            OpenSpecialGroup openInNewTab,
            NavigateActionGroup navigation,
            Separator s1,
            ShowHideZeroPercentActionHandler zeroPercent,
            Separator s2,
            FoldSelectionActionHandler foldSelection,
            FoldCalleesInPlainViewActionHandler foldCalleesInPlainView,
            QuickInfoActionHandler properties,
            ShowOptionsAction options,
            DebugInfoActionHandler debugInfo,
            Separator s3,
            SampleWindowActionHandler sampleWindow,
            SnapshotOverviewActionHandler overview,
            SourceViewWindowActionHandler sourceView,
            SubsystemBarWindowActionHandler subsystemBar)
        {
        }
    }
}
