using JetBrains.Application;
using JetBrains.Application.Parts;

namespace JetBrains.Profiler.Home.Presentation.FUS
{
  /// <summary>
  /// Collects how the home screens are used; no statistics are sent from here.
  /// </summary>
  public interface IProfilerHomeUsagesCollector
  {
  }

  [ShellComponent(Instantiation.DemandAnyThreadSafe)]
  public class ProfilerHomeUsagesCollector : IProfilerHomeUsagesCollector
  {
  }
}
