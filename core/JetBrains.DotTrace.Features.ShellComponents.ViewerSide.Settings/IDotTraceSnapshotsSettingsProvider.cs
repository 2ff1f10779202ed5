using JetBrains.DotTrace.Features.ShellComponents.BothSides.Settings;

namespace JetBrains.DotTrace.Features.ShellComponents.ViewerSide.Settings
{
  public interface IDotTraceSnapshotsSettingsProvider : ISnapshotsSettingsProvider
  {
  }
}
