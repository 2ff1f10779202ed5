// Stand-in for the maker's UI application state: whether the application is the active one;
// nothing here asks it.
using JetBrains.Application.Parts;

namespace JetBrains.Application.UI.Components
{
  public interface IIsApplicationActiveState
  {
  }

  [ShellComponent(Instantiation.DemandAnyThreadSafe)]
  public sealed class IsApplicationActiveState : IIsApplicationActiveState
  {
  }
}
