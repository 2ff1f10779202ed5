// Stand-in for the maker's standard application UI: the main window of a host that has one.
namespace JetBrains.Application.StdApplicationUI
{
  public interface IMainWindow
  {
  }
}
