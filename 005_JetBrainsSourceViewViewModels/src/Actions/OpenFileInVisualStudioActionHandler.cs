/*
 * Menu action that opens the current item in Visual Studio by calling an
 * OpenInVisualStudioComponent taken from the data context.
 */
using JetBrains.Application.DataContext;
using JetBrains.Application.UI.ActionsRevised.Menu;
using JetBrains.Application.UI.Actions;
using JetBrains.SourceView.ViewModels.ShellComponents;

namespace JetBrains.SourceView.ViewModels.Actions
{
  [Action(typeof(JetBrains.SourceView.ViewModels.Resources.Strings), "OpenInVisualStudioActionText", Id = 60164)]
  public class OpenFileInVisualStudioActionHandler : IExecutableAction
  {
    public bool Update(IDataContext context, ActionPresentation presentation, DelegateUpdate nextUpdate)
    {
      // The action is disabled when the context holds no such component; otherwise CanOpen decides
      // whether it is enabled.
      return context.TryGetComponent<OpenInVisualStudioComponent>()?.CanOpen() ?? false;
    }

    public void Execute(IDataContext context, DelegateExecute nextExecute)
    {
      // Does nothing when the component is absent.
      context.TryGetComponent<OpenInVisualStudioComponent>()?.Open();
    }
  }
}
