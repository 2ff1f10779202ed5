// Stand-in for the maker's tool window management: content that a product docks in the shell's
// main window.
namespace JetBrains.Application.UI.ToolWindowManagement
{
  public interface IDockContentProvider
  {
    object Content { get; }
  }
}

namespace JetBrains.Application.UI.ToolWindowManagement
{
  using JetBrains.DataFlow;

  /// <summary>
  /// A tool window shown in the shell, and whether it is visible.
  /// </summary>
  public class ToolWindowInstance
  {
    public IProperty<bool> Visible { get; } = new Property<bool>("ToolWindowInstance.Visible");
  }
}
