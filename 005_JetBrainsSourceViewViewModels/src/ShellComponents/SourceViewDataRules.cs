/*
 * Registers, for the component's lifetime, a data rule that answers FunctionFilenameProvider
 * requests in any data context.
 */
using JetBrains.Annotations;
using JetBrains.Application;
using JetBrains.Application.DataContext;
using JetBrains.Application.Parts;
using JetBrains.Lifetimes;
using JetBrains.SourceView.SourceModel;

namespace JetBrains.SourceView.ViewModels.ShellComponents
{
  [ShellComponent(Instantiation.ContainerAsyncAnyThreadSafe)]
  public class SourceViewDataRules
  {
    public SourceViewDataRules(Lifetime lifetime, ISourceViewTabManager tabManager, DataContexts contexts)
    {
      // The lambda ignores its context argument and reads SelectedMethodInfo each time the rule is
      // evaluated, so it returns the current selection, not the one at registration.
      var filenameProvider = new DataRule<IFunctionFilenameProvider>("FunctionFilenameProvider", DataConstants.FunctionFilenameProvider, _ => tabManager.SelectedMethodInfo);

      contexts.RegisterDataRule(lifetime, filenameProvider);
    }
  }
}
