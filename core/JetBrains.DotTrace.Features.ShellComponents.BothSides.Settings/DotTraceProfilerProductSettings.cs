using JetBrains.Application;
using JetBrains.Application.Parts;

namespace JetBrains.DotTrace.Features.ShellComponents.BothSides.Settings
{
  /// <summary>
  /// The profiler's product settings; nothing here asks them.
  /// </summary>
  [ShellComponent(Instantiation.DemandAnyThreadSafe)]
  public class DotTraceProfilerProductSettings
  {
  }
}
