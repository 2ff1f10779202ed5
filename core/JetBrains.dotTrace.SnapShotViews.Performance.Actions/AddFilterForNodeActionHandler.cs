/*
 * Adds the focused call's function name to the filters manager's list of filtered functions.
 */
using System.Linq;
using JetBrains.Application.DataContext;
using JetBrains.Application.UI.Actions;
using JetBrains.Application.UI.ActionsRevised.Menu;
using JetBrains.dotTrace.SnapShotViews.Model;
using JetBrains.dotTrace.SnapShotViews.Performance.Actions.ClipboardActions;

namespace JetBrains.dotTrace.SnapShotViews.Performance.Actions
{
  /// <summary>
  /// Hides the selected call's function from the views.
  /// </summary>
  [Action("Add &Filter for Call")]
  public class AddFilterForNodeActionHandler : IExecutableAction
  {
    public bool Update(IDataContext context, ActionPresentation presentation, DelegateUpdate nextUpdate) =>
      CopySignatureToClipboardActionHandler.FocusedCall(context) != null;

    public void Execute(IDataContext context, DelegateExecute nextExecute)
    {
      var filtered = context.GetComponent<IFiltersManager>().FilteredFunctions;
      // Union keeps each name once, so filtering an already filtered function leaves the list as
      // it was; for example, {A} with A focused stays {A}. A new array is then assigned to Value.
      filtered.Value = filtered.Value.Union(new[] {CopySignatureToClipboardActionHandler.FocusedCall(context).Signature.FullName}).ToArray();
    }
  }
}
