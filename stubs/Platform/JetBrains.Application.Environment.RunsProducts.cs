// Stand-in for the maker's product configurations (which products a host runs); nothing here asks it.
using JetBrains.Application.Parts;

namespace JetBrains.Application.Environment.RunsProducts
{
  [ShellComponent(Instantiation.DemandAnyThreadSafe)]
  public sealed class ProductConfigurations
  {
  }
}
