using System.Collections.Generic;
using JetBrains.Common.Util.DataPipes;

namespace JetBrains.Profiler.Home.Presentation.Validation
{
  public interface IProfilingValidationController
  {
    /// <summary>
    /// The messages of the last validation.
    /// </summary>
    IDataProvider<IReadOnlyList<string>> Errors { get; }

    /// <summary>
    /// Validates the selected target, shows what is wrong, and tells whether it can be profiled.
    /// </summary>
    bool ValidateAndSignal();
  }
}
