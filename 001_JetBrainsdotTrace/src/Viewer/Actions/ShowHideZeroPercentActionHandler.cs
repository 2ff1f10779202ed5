/*
 * Toggles the filter that hides calls consuming zero percent, as a checkable action used by the
 * toolbar and the View menu. Update offers the command only while the data context holds a call
 * tree view. Execute flips the shared FilterZeroPercent setting of IFiltersManager and reports the
 * new value to activity tracking.
 */
namespace JetBrains.dotTrace.Viewer.Actions
{
    using JetBrains.Application.DataContext;
    using JetBrains.Application.UI.ActionsRevised.Menu;
    using JetBrains.Application.UI.ActionSystem.ActionsRevised.Menu;
    using JetBrains.Application.UI.Actions;
    using JetBrains.Attributes;
    using JetBrains.DotTrace.Features.ActivityTracking;
    using JetBrains.dotTrace.SnapShotViews.Performance;
    using JetBrains.dotTrace.SnapShotViews.Performance.TreeViews;
    using JetBrains.dotTrace.SnapShotViews.Performance.Resources;
    using JetBrains.dotTrace.SnapShotViews.Model;

    [ActionAttribute("Show &Calls Consuming 0%", Icon = typeof (DotTraceLegacyThemedIcons.ShowHideZeroPercent), Id = 6902)]
    public class ShowHideZeroPercentActionHandler : ICheckableAction, INeedMainThreadToUpdateAction
    {
        #region Implementation of ICheckableAction

        public bool Update(IDataContext context, CheckedActionPresentation presentation)
        {
            var viewBase = context.GetData(PerformanceDataConstants.SnapshotView) as CallTreeViewBase;
            var manager = context.GetComponent<IFiltersManager>();
            // Checked means the filter is off, so zero-percent calls are shown; without a call
            // tree view the box is forced checked, though Update then returns false for the
            // command.
            presentation.Checked = !manager.FilterZeroPercent.Value || viewBase == null;
            return viewBase != null;
        }

        public void Execute(IDataContext context)
        {
            var manager = context.GetComponent<IFiltersManager>();
            // The new value is read from the manager at execution time rather than from the
            // presentation, so the toggle follows the stored setting even if the checkbox state is
            // stale.
            var value = !manager.FilterZeroPercent.Value;
            manager.FilterZeroPercent.SetValue(value);
            
            var componentContainer = context.GetData(ApplicationDataConstants.ComponentContainerForFactoring);
            if (componentContainer != null)
            {
                // value is the filter state after the toggle, so "True" is recorded when
                // zero-percent calls become hidden; tracking is skipped when the context carries
                // no component container.
                ActivityTrackingManagerHelper.TrackRunAction(componentContainer, "FilterZeroPercent", value.ToString());
            }
        }

        #endregion
    }
}
