// Stand-in for the maker's interned settings key paths; nothing here asks it.
using JetBrains.Application.Parts;

namespace JetBrains.Application.Environment.Components
{
  [ShellComponent(Instantiation.DemandAnyThreadSafe)]
  public sealed class InternKeyPathComponent
  {
  }
}
