using JetBrains.Application;
using JetBrains.Application.Parts;

namespace JetBrains.DotTrace.Sessions.ShellComponents.InrenalLauncher
{
  /// <summary>
  /// Holds extra information on profiling sessions; nothing here asks it.
  /// </summary>
  public interface IDotTraceProfilingSessionExtraInfoDataHolder
  {
  }

  [ShellComponent(Instantiation.DemandAnyThreadSafe)]
  public class DotTraceProfilingSessionExtraInfoDataHolder : IDotTraceProfilingSessionExtraInfoDataHolder
  {
  }
}
