/*
 * Passes the validation controller's error list to the view. The constructor turns the
 * controller's Errors provider into a notifier with Publish, and the view binds to that notifier.
 */
using System.Collections.Generic;
using JetBrains.Annotations;
using JetBrains.Common.Util.DataPipes;
using JetBrains.Profiler.Home.Presentation.Validation;
using JetBrains.Profiler.Home.Presentation.ViewModels.Interfaces;

namespace JetBrains.Profiler.Home.Presentation.ViewModels
{
  /// <summary>
  /// Shows the messages of the controller's last validation.
  /// </summary>
  public class ValidationVm : IViewModel, IValidationVm
  {
    public ValidationVm([NotNull] IProfilingValidationController controller)
    {
      Errors = controller.Errors.Publish();
    }

    public IDataNotifier<IReadOnlyList<string>> Errors { get; }
  }
}
