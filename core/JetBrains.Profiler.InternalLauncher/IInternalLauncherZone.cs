using JetBrains.Application.BuildScript.Application.Zones;

namespace JetBrains.Profiler.InternalLauncher
{
  /// <summary>
  /// Starting profiling sessions from this process.
  /// </summary>
  public interface IInternalLauncherZone : IZone
  {
  }
}
