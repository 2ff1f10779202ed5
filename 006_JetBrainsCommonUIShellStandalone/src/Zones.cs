using JetBrains.Application.BuildScript.Application.Zones;
using JetBrains.Common.Util.Shell;

namespace JetBrains.Common.UI.Shell.Standalone
{
  /// <summary>
  /// The standalone shell's WPF UI with document tabs.
  /// </summary>
  public interface IStandaloneTabWellWpfUIEnvZone : IStandaloneUIEnvZone, IWpfUIEnvZone
  {
  }
}
