using JetBrains.Annotations;
using JetBrains.Profiler.Profile;

namespace JetBrains.Profiler.Launcher
{
  public sealed class UIComponents
  {
    public UIComponents([NotNull] IHostUI hostUI, [NotNull] ILauncherUI launcherUI)
    {
      HostUI = hostUI;
      LauncherUI = launcherUI;
    }

    [NotNull] public IHostUI HostUI { get; }
    [NotNull] public ILauncherUI LauncherUI { get; }
  }
}
