using JetBrains.Application;
using JetBrains.Application.Parts;

namespace JetBrains.Profiler
{
  /// <summary>
  /// The hosts known: only the local machine.
  /// </summary>
  [ShellComponent(Instantiation.DemandAnyThreadSafe)]
  public class HostManager : IHostManager
  {
  }
}
