// Stand-in for the maker's action manager: runs an action in a context of the shell's data rules.
using System;
using JetBrains.Application.DataContext;
using JetBrains.Application.Parts;
using JetBrains.Application.UI.Actions;
using JetBrains.Application.UI.ActionsRevised.Menu;

namespace JetBrains.Application.UI.Actions.ActionManager
{
  public interface IActionManager
  {
  }

  [ShellComponent(Instantiation.DemandAnyThreadSafe)]
  public sealed class ActionManager : IActionManager
  {
    private readonly DataContexts myDataContexts;

    public ActionManager(DataContexts dataContexts) { myDataContexts = dataContexts; }

    /// <summary>
    /// Runs the action when its update allows it; a null context means the shell's.
    /// </summary>
    public void ExecuteAction<T>(IDataContext context) where T : IExecutableAction, new()
    {
      context = context ?? myDataContexts.CreateContext();
      var action = new T();
      if (action.Update(context, new ActionPresentation(), () => false)) action.Execute(context, () => { });
    }
  }
}
