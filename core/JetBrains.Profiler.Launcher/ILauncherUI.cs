using JetBrains.Application.Progress;
using JetBrains.Lifetimes;

namespace JetBrains.Profiler.Launcher
{
  /// <summary>
  /// Shows the progress of starting a session for as long as the lifetime lasts.
  /// </summary>
  public interface ILauncherUI
  {
    IProgressIndicator GetProgressor(Lifetime lifetime);
  }
}
