/*
 * Action that runs a snapshot comparison. Update enables it only when the data context holds a
 * snapshot and that snapshot's ComparisonSnapshot component reports it can compare. Execute
 * fetches the same component from the snapshot's container and calls Compare.
 */
using JetBrains.Application.Components;
using JetBrains.Application.DataContext;
using JetBrains.Application.UI.Actions;
using JetBrains.Application.UI.ActionsRevised.Menu;
using JetBrains.Application.UI.ActionSystem.ActionsRevised.Menu;
using JetBrains.dotTrace.SnapShotApi.Performance;
using JetBrains.dotTrace.SnapShotViews.Performance.Resources;
using JetBrains.dotTrace.Viewer.Components;

namespace JetBrains.dotTrace.Viewer.Actions.DiffAction
{
  [Action("Compare Snapshots", Id = 132, Icon = typeof (DotTraceLegacyThemedIcons.CompareSnapshots))]
  public class CompareSnapshotsActionHandler : IExecutableAction
  {
    public bool Update(IDataContext context, ActionPresentation presentation, DelegateUpdate nextUpdate)
    {
      var snapshot = context.GetData(DataConstants.Snapshot);
      // With no snapshot in the context, Update returns false.
      if (snapshot == null) return false;

      ComparisonSnapshot comparisonSnapshot = snapshot.ComponentContainer.GetComponent<ComparisonSnapshot>();
      // The action's enabled state is exactly the result of CanCompare.
      return comparisonSnapshot.CanCompare();
    }

    public void Execute(IDataContext context, DelegateExecute nextExecute)
    {
      var snapshot = context.GetData(DataConstants.Snapshot);
      // Execute repeats the snapshot check itself and does nothing when none is present.
      if (snapshot == null) return;

      ComparisonSnapshot comparisonSnapshot = snapshot.ComponentContainer.GetComponent<ComparisonSnapshot>();
      comparisonSnapshot.Compare();
    }
  }
}
