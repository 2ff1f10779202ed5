/*
 * Declares the start button's view model, which is the command that starts profiling together with
 * the validation messages shown beside it.
 */
using System.Windows.Input;

namespace JetBrains.Profiler.Home.Presentation.ViewModels.Interfaces
{
  /// <summary>
  /// The start button.
  /// </summary>
  public interface IStartProfilingVm
  {
    ICommand StartProfilingCommand { get; }

    IValidationVm Validation { get; }
  }
}
