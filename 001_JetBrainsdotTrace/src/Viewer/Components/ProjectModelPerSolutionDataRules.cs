using JetBrains.Annotations;
using JetBrains.Application;
using JetBrains.Application.Components;
using JetBrains.Application.DataContext;
using JetBrains.Application.Parts;
using JetBrains.Lifetimes;

namespace JetBrains.dotTrace.Viewer.Components
{
  [ShellComponent(Instantiation.ContainerSyncPrimaryThread)]
  public class ProjectModelPerSolutionDataRules
  {
    public ProjectModelPerSolutionDataRules(Lifetime lifetime, DataContexts contexts,
      IComponentContainer containerSolution)
    {
      // restore separation between parts from different solutions,
      // because container factoring rule is registered in some base model code
      contexts.RegisterDataRule(lifetime,
        "SolutionComponentContainerForFactoring",
        ApplicationDataConstants.ComponentContainerForFactoring,
        _ => new ComponentContainerForFactoring(containerSolution));
    }
  }
}
