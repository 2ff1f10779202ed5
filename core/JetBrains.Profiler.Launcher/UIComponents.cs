/*
 * Holds the launcher UI that shows the progress of a session while it starts.
 */
using JetBrains.Annotations;
using JetBrains.Profiler.Profile;

namespace JetBrains.Profiler.Launcher
{
  public sealed class UIComponents
  {
    public UIComponents([NotNull] IHostUI hostUI, [NotNull] ILauncherUI launcherUI)
    {
      LauncherUI = launcherUI;
    }

    [NotNull] public ILauncherUI LauncherUI { get; }
  }
}
