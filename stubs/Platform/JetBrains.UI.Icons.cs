// Stand-in for the maker's icon services: the shell component that registers the default views of
// themed icons; this machine has no icon themes to register.
using JetBrains.Application.Parts;

namespace JetBrains.UI.Icons
{
  [JetBrains.Application.ShellComponent(Instantiation.DemandAnyThreadSafe)]
  public sealed class RegisterThemedIconDefaultViews
  {
  }
}
