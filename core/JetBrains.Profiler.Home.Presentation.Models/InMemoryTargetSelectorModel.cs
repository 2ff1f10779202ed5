using JetBrains.Common.Util.DataPipes;

namespace JetBrains.Profiler.Home.Presentation.Models
{
  /// <summary>
  /// Keeps the selected target only while the program runs.
  /// </summary>
  public class InMemoryTargetSelectorModel : ITargetSelectorModel
  {
    public IDataController<object> SelectedTarget { get; } = new DataProperty<object>();
  }
}
