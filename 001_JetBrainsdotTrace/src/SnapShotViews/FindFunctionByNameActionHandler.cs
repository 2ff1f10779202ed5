/*
 * Prompts for part of a function name, picks the first snapshot node whose record name contains it
 * regardless of case, and has the active view's finder trace paths to that node. The view's
 * navigator then focuses a matching row.
 */
using System;
using System.Linq;
using JetBrains.Application.DataContext;
using JetBrains.Application.UI.Actions;
using JetBrains.Application.UI.ActionsRevised.Menu;
using JetBrains.Application.UI.ActionSystem.ActionsRevised.Menu;
using JetBrains.dotTrace.SnapShotApi.Performance;
using JetBrains.dotTrace.SnapShotViews.Model;
using JetBrains.dotTrace.SnapShotViews.Performance.Find;
using JetBrains.dotTrace.Viewer.Actions;
using JetBrains.Util;

namespace JetBrains.dotTrace.SnapShotViews.Performance.Actions.Search
{
  /// <summary>
  /// Finds the calls of a function by its name: the view goes to the first call whose function
  /// name holds the text given, in any case.
  /// </summary>
  [Action("&Find Function...")]
  public class FindFunctionByNameActionHandler : IExecutableAction
  {
    /// <summary>
    /// Disabled unless there is a snapshot and the active view has a navigator, since Execute uses
    /// both.
    /// </summary>
    public bool Update(IDataContext context, ActionPresentation presentation, DelegateUpdate nextUpdate) =>
      context.GetData(SnapShotApi.Performance.DataConstants.Snapshot) != null && context.GetData(PerformanceDataConstants.SnapshotView)?.Navigator != null;

    public void Execute(IDataContext context, DelegateExecute nextExecute)
    {
      // The validator rejects only the empty string, so text made only of spaces is accepted.
      var form = context.GetComponent<PromptWinFormHelper>().GetForm("Find Function", "Function name", string.Empty,
        s => s.Length <= 0 ? "The string must not be empty." : null);
      if (!form.ShowDialog()) return;
      var snapshot = context.GetData(SnapShotApi.Performance.DataConstants.Snapshot);
      // The first node in the snapshot's order wins; for example, "pars" matches a record named
      // "Parser.Run".
      var node = snapshot.Nodes.FirstOrDefault(n => n.Record.Name.IndexOf(form.Value, StringComparison.OrdinalIgnoreCase) >= 0);
      if (node == null)
      {
        MessageBox.ShowInfo($"No function named like '{form.Value}' was called.", "Find Function");
        return;
      }
      var view = context.GetData(PerformanceDataConstants.SnapshotView);
      // The cast requires the view's find provider to be this finder type. FindPaths fills the
      // finder before Navigate reads what it found.
      var finder = (CalleeViewTreeNodeFinderWithThreshold) view.FindProvider;
      finder.FindPaths(node);
      view.Navigator.Navigate(finder);
    }
  }
}
