using JetBrains.Application.BuildScript.Application.Zones;
using JetBrains.Common.Util.Shell;

namespace JetBrains.dotTrace.BuildScript
{
  /// <summary>
  /// The viewer's environment zone: a standalone WPF user interface that can hand snapshots to other
  /// viewers.
  /// </summary>
  public interface IDotTraceEnvironmentZone : IWpfUIEnvZone, IViewerOpenerZone, IStandaloneUIEnvZone
  {
  }
}
