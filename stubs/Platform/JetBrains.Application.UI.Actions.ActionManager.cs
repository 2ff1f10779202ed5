// Stand-in for the maker's action manager, which runs actions by their ids; nothing here asks it.
using JetBrains.Application.Parts;

namespace JetBrains.Application.UI.Actions.ActionManager
{
  public interface IActionManager
  {
  }

  [ShellComponent(Instantiation.DemandAnyThreadSafe)]
  public sealed class ActionManager : IActionManager
  {
  }
}
