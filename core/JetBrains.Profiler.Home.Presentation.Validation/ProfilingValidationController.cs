/*
 * Checks the currently selected profiling target against the host that the host provider currently
 * gives, and publishes the resulting messages through Errors. Errors changes only when
 * ValidateAndSignal runs, and until then it holds an empty list.
 */
using System.Collections.Generic;
using JetBrains.Annotations;
using JetBrains.Common.Util.DataPipes;
using JetBrains.Profiler.Home.Presentation.Interface.Services;
using JetBrains.Profiler.Home.Presentation.Models;
using JetBrains.Profiler.Home.Presentation.Services;

namespace JetBrains.Profiler.Home.Presentation.Validation
{
  /// <summary>
  /// Validates the selected template on the provider's host.
  /// </summary>
  public class ProfilingValidationController : IProfilingValidationController
  {
    private readonly ProfileTargetSelector mySelector;
    private readonly IHostProvider myHostProvider;
    /// <summary>
    /// It starts as an empty array, so Errors reports no messages before the first validation.
    /// </summary>
    private readonly DataProperty<IReadOnlyList<string>> myErrors = new DataProperty<IReadOnlyList<string>>(new string[0]);

    public ProfilingValidationController([NotNull] ProfileTargetSelector selector, [NotNull] IHostProvider hostProvider)
    {
      mySelector = selector;
      myHostProvider = hostProvider;
    }

    public IDataProvider<IReadOnlyList<string>> Errors => myErrors;

    public bool ValidateAndSignal()
    {
      // A selection that is not an IProfilingTemplate, null included, skips the host check and
      // yields the single message "Choose what to profile.".
      myErrors.Value = mySelector.SelectedProfileTarget.Value is IProfilingTemplate template
        ? template.Validate(myHostProvider.Provider.Value)
        : new[] {"Choose what to profile."};
      // This is true only when the validation left no messages.
      return myErrors.Value.Count == 0;
    }
  }
}
