using JetBrains.Application.UI.ActionsRevised.Menu;
using JetBrains.Application.UI.ActionSystem.ActionsRevised.Menu;

namespace JetBrains.SourceView.SourceModel.ToolWindow
{
  /// <summary>
  /// The window that shows the selected function's source.
  /// </summary>
  [Action("&Source View")]
  public class SourceViewWindowActionHandler : IAction
  {
  }
}
