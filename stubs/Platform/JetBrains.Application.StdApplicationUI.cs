// Stand-in for the maker's standard application services: the service that opens web addresses,
// which nothing here asks to open one.
using JetBrains.Application.Parts;

namespace JetBrains.Application.StdApplicationUI
{
  [ShellComponent(Instantiation.DemandAnyThreadSafe)]
  public class OpensUri
  {
  }
}
