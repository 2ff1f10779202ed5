using JetBrains.Lifetimes;

namespace JetBrains.Profiler.InternalLauncher
{
  /// <summary>
  /// The controller of one session: shown when run, closed when the lifetime ends.
  /// </summary>
  public interface IInternalLauncherUi
  {
    void Run(Lifetime profilingLifetime);
  }
}
