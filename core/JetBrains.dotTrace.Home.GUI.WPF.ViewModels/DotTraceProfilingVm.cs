using JetBrains.Annotations;
using JetBrains.dotTrace.Home.Presentation.Models;
using JetBrains.Profiler.Home.Presentation.Services;
using JetBrains.Profiler.Home.Presentation.ViewModels;
using JetBrains.Profiler.Home.Presentation.ViewModels.Interfaces;

namespace JetBrains.dotTrace.Home.GUI.WPF.ViewModels
{
  /// <summary>
  /// The profiling screen: the program to profile, selected as the target, and the start button.
  /// </summary>
  public class DotTraceProfilingVm : IViewModel
  {
    public DotTraceProfilingVm([NotNull] ProfileTargetSelector selector, [NotNull] IStartProfilingVm startProfiling)
    {
      selector.SelectedProfileTarget.Value = Template;
      StartProfiling = startProfiling;
    }

    public StandaloneProfilingTemplate Template { get; } = new StandaloneProfilingTemplate();

    public IStartProfilingVm StartProfiling { get; }
  }
}
