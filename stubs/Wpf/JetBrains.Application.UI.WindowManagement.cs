// Stand-in for the maker's window management: a window shown in a frame of the shell.
namespace JetBrains.Application.UI.WindowManagement
{
  public interface IFramedWindow
  {
    string Title { get; set; }
    object Content { get; set; }
  }
}
