using JetBrains.Profiler.Home.Presentation.ViewModels.Interfaces;

namespace JetBrains.Profiler.Home.Presentation.ViewModels
{
  /// <summary>
  /// The home screens' menu view model.
  /// </summary>
  public class MenuVm : IViewModel, IMenuVm
  {
  }
}
