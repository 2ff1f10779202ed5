/*
 * Declares a view model that exposes the validation messages as a notifying list of strings.
 */
using System.Collections.Generic;
using JetBrains.Common.Util.DataPipes;

namespace JetBrains.Profiler.Home.Presentation.ViewModels.Interfaces
{
  public interface IValidationVm
  {
    IDataNotifier<IReadOnlyList<string>> Errors { get; }
  }
}
