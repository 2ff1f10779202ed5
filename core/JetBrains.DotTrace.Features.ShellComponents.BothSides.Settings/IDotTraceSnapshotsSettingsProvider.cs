namespace JetBrains.DotTrace.Features.ShellComponents.BothSides.Settings
{
  /// <summary>
  /// The profiler's snapshot settings.
  /// </summary>
  public interface IDotTraceSnapshotsSettingsProvider : ISnapshotsSettingsProvider
  {
  }
}
