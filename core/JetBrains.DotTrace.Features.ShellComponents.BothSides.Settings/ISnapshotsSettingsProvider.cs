using JetBrains.DataFlow;

namespace JetBrains.DotTrace.Features.ShellComponents.BothSides.Settings
{
  public interface ISnapshotsSettingsProvider
  {
    /// <summary>
    /// Temporary snapshots are kept without asking when the viewer closes.
    /// </summary>
    IProperty<bool> IsAutoSaveEnabled { get; }
  }
}
