/*
 * Writes a header line for a dump of the fold content of the current callee tree view to the
 * console. Update enables the action only when the focused snapshot view derives from
 * SnapshotViewBase and uses a CalleeTreeStructureProvider. Execute repeats that check and writes
 * the header only in that case.
 */
using System;
using JetBrains.Application.DataContext;
using JetBrains.Application.UI.ActionsRevised.Menu;
using JetBrains.dotTrace.SnapShotViews.Model;
using JetBrains.dotTrace.SnapShotViews.Model.TreeStructures;
using JetBrains.dotTrace.SnapShotViews.Performance;
using JetBrains.dotTrace.SnapShotViews.Performance.TreeViews;
using JetBrains.Util;

namespace JetBrains.dotTrace.Viewer.Actions.Internal
{
  [ActionAttribute("Dump Fold Content", Id = 4995), Application.UI.ActionSystem.ActionsRevised.Menu.InternalActionAttribute]
  public class DebugDumpFoldContentActionHandler : IExecutableAction
  {
    public bool Update(Application.DataContext.IDataContext context, Application.UI.Actions.ActionPresentation presentation, Application.UI.Actions.DelegateUpdate nextUpdate)
    {
      SnapshotViewBase viewBase = context.GetData<ISnapshotView>(PerformanceDataConstants.SnapshotView) as SnapshotViewBase;
      return viewBase != null && viewBase.TreeStructureProvider is CalleeTreeStructureProvider;
    }

    public void Execute(Application.DataContext.IDataContext context, Application.UI.Actions.DelegateExecute nextExecute)
    {
      SnapshotViewBase snapshotViewBase = context.GetData<ISnapshotView>(PerformanceDataConstants.SnapshotView) as SnapshotViewBase;
      // There are three outcomes. A missing view, or one that is not a SnapshotViewBase, shows an
      // info box. A SnapshotViewBase with a different provider does nothing. A callee tree
      // provider writes the header.
      if (snapshotViewBase != null)
      {
        if (snapshotViewBase.TreeStructureProvider is CalleeTreeStructureProvider)
          Console.WriteLine("-- Dump of the fold content --");
      }
      else
        MessageBox.ShowInfo("Current view does not provide Folding facility", "Failed to get folding provider");
    }
  }
}
