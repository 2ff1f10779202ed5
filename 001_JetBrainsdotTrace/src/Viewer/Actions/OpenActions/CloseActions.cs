/*
 * Two File actions. Close Snapshot is enabled while the context holds a snapshot. It first asks
 * DotTraceSnapshotOnCloseSaver whether closing may go ahead, then closes through ISnapshotManager.
 * Exit is always enabled and only raises a shutdown request through ApplicationShutdownRequests.
 */
using System;
using JetBrains.Application;
using JetBrains.Application.DataContext;
using JetBrains.Application.Environment;
using JetBrains.Application.UI.ActionsRevised.Menu;
using JetBrains.Application.UI.ActionSystem.ActionsRevised.Menu;
using JetBrains.dotTrace.Snapshot.Performance.Data;
using JetBrains.dotTrace.SnapShotApi.Performance;
using JetBrains.dotTrace.SnapShotApi.Performance.Performance;
using JetBrains.dotTrace.SnapshotsManagement;
using JetBrains.dotTrace.Viewer.Components;
using JetBrains.DotTrace.DataStructures;
using JetBrains.Profiler.Resources;
using JetBrains.Application.UI.Actions;
using JetBrains.Application.StdApplicationUI;
using JetBrains.Application.Threading;
using JetBrains.Application.UI.Resources;
using JetBrains.DotTrace.Features.TestRunner;

namespace JetBrains.dotTrace.Viewer.Actions.OpenActions
{
  [Action(typeof(UITexts), "Profiler_CloseSnapshot_ActionText", Id = 131)]
  public class CloseSnapshotActionHandler : IExecutableAction
  {
    public bool Update(IDataContext context, ActionPresentation presentation, DelegateUpdate nextUpdate)
    {
      return context.GetData(DataConstants.Snapshot) != null;
    }

    public void Execute(IDataContext context, DelegateExecute nextExecute)
    {
      var onCloseSaver = context.GetDotTraceComponent<DotTraceSnapshotOnCloseSaver>();
      // When CanClose returns false, the method returns before ISnapshotManager.Close, so the
      // snapshot stays open.
      if (!onCloseSaver.CanClose())
        return;
      ISnapshotManager snapshotManager = context.GetComponent<ISnapshotManager>();
      snapshotManager.Close();
    }
  }

  [Action("Exit", IdeaShortcuts = new[] { "Alt+F4" },
      VsShortcuts = new[] { "Alt+F4" }, Id = 3337)]
  public class CloseProfilerActionHandler : IExecutableAction
  {
    public bool Update(IDataContext context, ActionPresentation presentation, DelegateUpdate nextUpdate)
    {
      // Exit is available in every context, with or without a snapshot.
      return true;
    }

    public void Execute(IDataContext context, DelegateExecute nextExecute)
    {
      // Shutdown is requested, not performed here; whatever listens to ApplicationShutdownRequests
      // carries it out.
      context.GetComponent<ApplicationShutdownRequests>().ShutdownRequested();
    }
  }
}
