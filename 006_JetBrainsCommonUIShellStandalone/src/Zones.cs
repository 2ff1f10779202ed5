using JetBrains.Application.BuildScript.Application.Zones;

namespace JetBrains.Common.UI.Shell.Standalone
{
  /// <summary>
  /// The environment zone of the standalone shell's UI.
  /// </summary>
  public interface IStandaloneUIEnvZone : IZone
  {
  }

  /// <summary>
  /// The standalone shell's WPF UI with document tabs.
  /// </summary>
  public interface IStandaloneTabWellWpfUIEnvZone : IStandaloneUIEnvZone, IWpfUIEnvZone
  {
  }
}
