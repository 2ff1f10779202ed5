using JetBrains.Application;
using JetBrains.Application.Parts;

namespace JetBrains.dotTrace.Home.Presentation.FUS
{
  /// <summary>
  /// Collects how the profiler's home screens are used; no statistics are sent from here.
  /// </summary>
  public interface IDotTraceHomeUsagesCollector
  {
  }

  [ShellComponent(Instantiation.DemandAnyThreadSafe)]
  public class DotTraceHomeUsagesCollector : IDotTraceHomeUsagesCollector
  {
  }
}
