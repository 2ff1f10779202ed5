/*
 * Opens a new performance tab holding the callee tree of one thread whose numeric id the user
 * types in. Update enables the action while a performance snapshot is in the data context. Execute
 * prompts for the id and parses it, then builds a thread tab root through the snapshot's component
 * container and hands that root to the tab tracker.
 */
using JetBrains.Application.Components;
using JetBrains.Application.DataContext;
using JetBrains.Application.UI.ActionsRevised.Menu;
using JetBrains.Application.UI.ActionSystem.ActionsRevised.Menu;
using JetBrains.Application.UI.Actions;
using JetBrains.dotTrace.SnapShotApi.Performance;
using JetBrains.dotTrace.SnapShotViews.Model;
using JetBrains.dotTrace.SnapShotViews.Performance.PerformanceTab;
using JetBrains.UI.Controls.Dialogs;

namespace JetBrains.dotTrace.Viewer.Actions.Internal
{
  [ActionAttribute("Create Thread Tab", Id = 6490), InternalActionAttribute]
  public class CreateThreadTabActionHandler : IExecutableAction
  {
    public bool Update(IDataContext context, ActionPresentation presentation, DelegateUpdate nextUpdate)
    {
      PerformanceSnapshot snapshot = context.GetData<PerformanceSnapshot>(SnapShotApi.Performance.DataConstants.Snapshot);
      return snapshot != null;
    }

    public void Execute(IDataContext context, DelegateExecute nextExecute)
    {
      // The prefilled "-1" does not parse as a uint, so accepting the prompt unchanged ends
      // without a tab. Negative or non-numeric input is dropped the same way, with no message.
      PromptWinForm form = context.GetComponent<PromptWinFormHelper>().GetForm("Enter thread", "Enter thread Id:", "-1", null);
      if (form.ShowDialog())
      {
        uint threadId;
        if (uint.TryParse(form.Value, out threadId))
        {
          PerformanceSnapshot snapshot = context.GetData<PerformanceSnapshot>(SnapShotApi.Performance.DataConstants.Snapshot);
          PerformanceTabTracker performanceTabTracker = snapshot.ComponentContainer.GetComponent<PerformanceTabTracker>();
          var root = snapshot.ComponentContainer.GetComponent<ViewingServices.Persistence.ITabRootBuilder>().BuildThreadTabRoot(threadId);
          performanceTabTracker.CreateTab(root, ViewType.CalleeTree, true, true);
        }
      }
    }
  }
}
