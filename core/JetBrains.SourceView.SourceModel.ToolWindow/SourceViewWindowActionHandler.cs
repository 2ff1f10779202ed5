/*
 * A menu action that makes the source-code tool window visible. It is enabled only when the data
 * context supplies an ISourceCodeView.
 */
using JetBrains.Application.DataContext;
using JetBrains.Application.UI.Actions;
using JetBrains.Application.UI.ActionsRevised.Menu;
using JetBrains.Application.UI.ActionSystem.ActionsRevised.Menu;
using JetBrains.SourceView.SourceCodeManager;

namespace JetBrains.SourceView.SourceModel.ToolWindow
{
  /// <summary>
  /// Shows the window that shows the selected function's source.
  /// </summary>
  [Action("&Source View")]
  public class SourceViewWindowActionHandler : IExecutableAction
  {
    public bool Update(IDataContext context, ActionPresentation presentation, DelegateUpdate nextUpdate) =>
      context.TryGetComponent<ISourceCodeView>() != null;

    /// <summary>
    /// Repeats Update's lookup of the view and shows the window by setting its Visible property to
    /// true.
    /// </summary>
    public void Execute(IDataContext context, DelegateExecute nextExecute) =>
      context.TryGetComponent<ISourceCodeView>().ToolWindowInstance.Visible.Value = true;
  }
}
