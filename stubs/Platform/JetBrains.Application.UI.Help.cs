// Stand-in for the maker's online help: opens help topics; nothing here asks it.
using JetBrains.Application.Parts;

namespace JetBrains.Application.UI.Help
{
  [ShellComponent(Instantiation.DemandAnyThreadSafe)]
  public sealed class ShowOnlineHelpHandler
  {
  }
}
