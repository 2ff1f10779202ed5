using JetBrains.Common.Util.DataPipes;

namespace JetBrains.Profiler.Home.Presentation.Models
{
  /// <summary>
  /// The profiling target selected on the home screens.
  /// </summary>
  public interface ITargetSelectorModel
  {
    IDataController<object> SelectedTarget { get; }
  }
}
