// Stand-in for the maker's tool window management: content that a product docks in the shell's
// main window.
namespace JetBrains.Application.UI.ToolWindowManagement
{
  public interface IDockContentProvider
  {
    object Content { get; }
  }
}
