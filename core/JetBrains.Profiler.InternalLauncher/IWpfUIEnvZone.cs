using JetBrains.Application.BuildScript.Application.Zones;

namespace JetBrains.Profiler.InternalLauncher
{
  /// <summary>
  /// A host that shows WPF windows.
  /// </summary>
  public interface IWpfUIEnvZone : IZone
  {
  }
}
