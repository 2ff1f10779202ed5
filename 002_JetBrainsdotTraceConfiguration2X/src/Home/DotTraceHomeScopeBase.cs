/*
 * Registers the shell's components and the home services in the scope's builder, then builds the
 * resource publisher.
 */
using JetBrains.Annotations;
using JetBrains.Common.ArmatureExtension;
using JetBrains.dotTrace.Home.Presentation.Scoping;
using JetBrains.Lifetimes;
using JetBrains.Profiler.Editor.Windows.ViewModel.Interface;
using JetBrains.Profiler.Home.GUI.WPF.Services;
using JetBrains.Profiler.Home.Presentation.Assembler.Scoping;
using JetBrains.Profiler.Home.Presentation.Common.Controls.Dialogs;
using JetBrains.Profiler.Home.Presentation.Services;

namespace JetBrains.dotTrace.Home.GUI.WPF.Assembler.Scoping
{
  /// <summary>
  /// The profiler's home scope: the shell's components under their types and interfaces, the dialog
  /// service and naming provider, and the global XAML resources published.
  /// </summary>
  public abstract class DotTraceHomeScopeBase : ScopeBase
  {
    protected DotTraceHomeScopeBase(Lifetime lifetime, [NotNull] IDotTraceHomeScopeShellDependencies shellDependencies,
      UiStateScope uiStateScope) : base(lifetime, null)
    {
      // The given UI state scope is registered as an existing instance, not created by the
      // builder.
      Builder.Treat<UiStateScope>().AsInstance(uiStateScope);
      // The dialog service and naming provider are created as singletons tied to the lifetime.
      Builder.Treat<IDialogService>().AsCreated<DialogService>().AsSingleton(lifetime);
      Builder.Treat<INamingProvider>().AsCreated<NamingProvider>().AsSingleton(lifetime);
      foreach (var treat in shellDependencies.Treats)
      {
        // Each treat is registered under its runtime type and every interface it implements,
        // inherited ones included, but not under its base classes.
        Builder.Treat(treat.GetType()).AsInstance(treat);
        foreach (var type in treat.GetType().GetInterfaces()) Builder.Treat(type).AsInstance(treat);
      }
      // Built last, so every registration above is already in place when it is built.
      Builder.Build<PublishGlobalXamlResources>();
    }
  }
}
