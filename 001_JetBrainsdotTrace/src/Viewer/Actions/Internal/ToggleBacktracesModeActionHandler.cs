using JetBrains.Application.DataContext;
using JetBrains.Application.UI.Actions;
using JetBrains.Application.UI.ActionsRevised.Menu;
using JetBrains.Application.UI.ActionSystem.ActionsRevised.Menu;
using JetBrains.dotTrace.SnapShotViews.Model;

namespace JetBrains.dotTrace.Viewer.Actions.Internal
{
  // DO NOT merge two ActionAttribute on one line
  // Put each on its own line so that ReSharper does not merge them 
  [Action("Toggle Backtraces Mode", Id = 7588)]
  [InternalAction]
  public class ToggleBacktracesModeActionHandler : ICheckableAction
  {
    /// <summary>
    /// Always enabled; the check mark mirrors the current ShowRelativeBacktraces value.
    /// </summary>
    public bool Update(IDataContext context, CheckedActionPresentation presentation)
    {
      IFiltersManager filters = context.GetComponent<IFiltersManager>();
      presentation.Checked = filters.ShowRelativeBacktraces.Value;
      return true;
    }

    public void Execute(IDataContext context)
    {
      IFiltersManager filters = context.GetComponent<IFiltersManager>();

      // Flips the shared filter value, so every view bound to ShowRelativeBacktraces switches mode
      // at once.
      filters.ShowRelativeBacktraces.SetValue(!filters.ShowRelativeBacktraces.Value);
    }
  }
}
