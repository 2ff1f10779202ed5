using JetBrains.Profiler.Home.Presentation.ViewModels.Interfaces;

namespace JetBrains.Profiler.Home.Presentation.ViewModels
{
  /// <summary>
  /// The home screens' main view model; the configuration tool shows its profiling screen instead.
  /// </summary>
  public class MainVm : IViewModel, IMainHomeVm
  {
  }
}
