using JetBrains.Annotations;
using JetBrains.Common.Util.DataPipes;
using JetBrains.Profiler.Home.Presentation.Models;

namespace JetBrains.Profiler.Home.Presentation.Services
{
  /// <summary>
  /// The profiling target chosen now, kept by the target selector model.
  /// </summary>
  public class ProfileTargetSelector
  {
    public ProfileTargetSelector([NotNull] ITargetSelectorModel model)
    {
      SelectedProfileTarget = model.SelectedTarget;
    }

    public IDataController<object> SelectedProfileTarget { get; }
  }
}
