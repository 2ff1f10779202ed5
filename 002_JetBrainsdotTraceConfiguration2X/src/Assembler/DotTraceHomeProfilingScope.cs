/*
 * Builds the dependency-injection scope for the modal profiling window. The base scope is created
 * with UiStateScope.ModalWindow, and the constructor then registers the view models, menu pieces
 * and profile item scope through the Armature builder. Registrations given the lifetime are
 * singletons bound to it.
 */
using BeatyBit.Armature;
using JetBrains.Annotations;
using JetBrains.Common.ArmatureExtension;
using JetBrains.Lifetimes;
using JetBrains.Profiler.Home.Presentation.Assembler.Scoping;
using JetBrains.Profiler.Home.Presentation.Interface.ViewModels;
using JetBrains.Profiler.Home.Presentation.Models;
using JetBrains.Profiler.Home.Presentation.Services;
using JetBrains.Profiler.Home.Presentation.ViewModels;
using JetBrains.Profiler.Home.Presentation.ViewModels.Interfaces;
using JetBrains.dotTrace.Home.GUI.WPF.Assembler.Scoping;
using JetBrains.dotTrace.Home.Presentation.Models;
using JetBrains.dotTrace.Home.Presentation.Scoping;
using JetBrains.dotTrace.Home.Presentation.Services;
using JetBrains.dotTrace.Home.Presentation.ViewModels;

namespace JetBrains.dotTrace.Configuration2Xml.Assembler
{
  public class DotTraceHomeProfilingScope : DotTraceHomeScopeBase
  {
    public DotTraceHomeProfilingScope(Lifetime lifetime, [NotNull] IDotTraceHomeScopeShellDependencies shellDependencies)
      : base(lifetime, shellDependencies, UiStateScope.ModalWindow)
    {
      // IFooterBar is bound to a null instance, so anything resolving it in this scope receives
      // null rather than a footer.
      Builder.Treat<IFooterBar>().AsInstance(null);
      // MenuModel resolves to itself as a singleton without the lifetime argument, unlike the
      // registrations around it.
      Builder.Treat<MenuModel>().AsIs().AsSingleton();
      Builder.Treat<IMainHomeVm>().AsCreated<MainVm>().AsSingleton(lifetime);
      Builder.Treat<IMenuVm>().AsCreated<MenuVm>().AsSingleton(lifetime);
      // One DotTraceProfileItemScope is created right away, sharing this lifetime and this same
      // Builder, and is returned for every IProfileItemScope request.
      Builder.Treat<IProfileItemScope>().AsInstance(new DotTraceProfileItemScope(lifetime, Builder));
      Builder.Treat<DotTraceSettingsVm>().AsIs().AsSingleton(lifetime);
      Builder.Treat<IMenuProvider>().AsCreated<DotTraceMenuProvider>().AsSingleton(lifetime);
    }
  }
}
