/*
 * Clears all gain adjustments of the open performance snapshot. Update enables the action only
 * while a snapshot is in the data context. Execute looks up the snapshot's GainManager component
 * and, if one is present, calls RemoveAllGains.
 */
using JetBrains.Application.Components;
using JetBrains.Application.DataContext;
using JetBrains.Application.UI.ActionsRevised.Menu;
using JetBrains.Application.UI.Actions;
using JetBrains.dotTrace.SnapShotApi.Components;
using JetBrains.dotTrace.SnapShotApi.Performance;

namespace JetBrains.dotTrace.Viewer.Actions.Internal
{
  [ActionAttribute("Flush Adjustments", Id = 5757), Application.UI.ActionSystem.ActionsRevised.Menu.InternalActionAttribute]
  public class FlushAdjustmentsActionHandler : IExecutableAction
  {
    public bool Update(IDataContext context, ActionPresentation presentation, DelegateUpdate nextUpdate)
    {
      return context.GetData<PerformanceSnapshot>(DataConstants.Snapshot) != null;
    }

    public void Execute(IDataContext context, DelegateExecute nextExecute)
    {
      // When TryGetComponent finds no GainManager the result is null, and the action then does
      // nothing.
      GainManager gainManager = context.GetData<PerformanceSnapshot>(DataConstants.Snapshot).ComponentContainer.TryGetComponent<GainManager>();
      if (gainManager != null)
        gainManager.RemoveAllGains();
    }
  }
}
