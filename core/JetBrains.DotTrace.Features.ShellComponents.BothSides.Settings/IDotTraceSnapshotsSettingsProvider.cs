using JetBrains.Application;
using JetBrains.Application.Parts;

namespace JetBrains.DotTrace.Features.ShellComponents.BothSides.Settings
{
  /// <summary>
  /// Where snapshots are kept; nothing here asks it.
  /// </summary>
  public interface IDotTraceSnapshotsSettingsProvider
  {
  }

  [ShellComponent(Instantiation.DemandAnyThreadSafe)]
  public class DotTraceSnapshotsSettingsProvider : IDotTraceSnapshotsSettingsProvider
  {
  }
}
