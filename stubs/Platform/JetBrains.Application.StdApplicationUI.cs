// Stand-in for the maker's standard application services: the main window of a host that has one,
// and the service that opens web addresses, which nothing here asks to open one.
using JetBrains.Application.Parts;

namespace JetBrains.Application.StdApplicationUI
{
  public interface IMainWindow
  {
  }

  [ShellComponent(Instantiation.DemandAnyThreadSafe)]
  public class OpensUri
  {
  }
}
