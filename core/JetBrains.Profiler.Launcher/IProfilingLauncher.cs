using JetBrains.Profiler.Configuration;

namespace JetBrains.Profiler.Launcher
{
  /// <summary>
  /// Starts profiling with a configuration.
  /// </summary>
  public interface IProfilingLauncher
  {
    void Profile(ProfileConfiguration configuration);
  }
}
