/*
 * Runs a full pass over every function in the open performance snapshot as a progress task. Update
 * offers the action only while a snapshot is in the data context. Execute reads the snapshot again
 * and returns if it is absent, then hands the snapshot's EnumerateAllFunctions to the
 * single-threaded UI task executor under the title "Total check".
 */
using JetBrains.Application.DataContext;
using JetBrains.Application.UI.ActionsRevised.Menu;
using JetBrains.Application.UI.Actions;
using JetBrains.dotTrace.SnapShotApi.Performance;
using JetBrains.dotTrace.SnapShotViews.Model;
using JetBrains.dotTrace.SnapShotViews.Performance;
using JetBrains.dotTrace.SnapShotViews.Performance.TreeViews;
using JetBrains.dotTrace.SnapShotViews.Model.TreeStructures;
using JetBrains.Util;

namespace JetBrains.dotTrace.Viewer.Actions.Internal
{
  [ActionAttribute("Check Snapshot Structure", Id = 6235), Application.UI.ActionSystem.ActionsRevised.Menu.InternalActionAttribute]
  public class DebugCheckSnapshotStructureActionHandler : IExecutableAction
  {
    public bool Update(Application.DataContext.IDataContext context, Application.UI.Actions.ActionPresentation presentation, Application.UI.Actions.DelegateUpdate nextUpdate)
    {
      return context.GetData<PerformanceSnapshot>(SnapShotApi.Performance.DataConstants.Snapshot) != null;
    }

    public void Execute(Application.DataContext.IDataContext context, Application.UI.Actions.DelegateExecute nextExecute)
    {
      PerformanceSnapshot snapshot = context.GetData<PerformanceSnapshot>(SnapShotApi.Performance.DataConstants.Snapshot);
      if (snapshot == null)
        return;

      // The task is marked not cancelable, so once started the enumeration cannot be stopped from
      // the progress UI.
      context.GetComponent<Application.UI.Progress.UITaskExecutor>().SingleThreaded.ExecuteTask("Total check",
                                                                            Application.Progress.TaskCancelable.No,
                                                                            snapshot.EnumerateAllFunctions);
    }
  }
}
