using JetBrains.Application;
using JetBrains.Application.Parts;
using JetBrains.DataFlow;
using JetBrains.DotTrace.Features.ShellComponents.BothSides.Settings;

namespace JetBrains.DotTrace.Features.ShellComponents.ViewerSide.Settings
{
  /// <summary>
  /// Auto-save is off until the user turns it on.
  /// </summary>
  [ShellComponent(Instantiation.DemandAnyThreadSafe)]
  public class DotTraceSnapshotsSettingsProvider : IDotTraceSnapshotsSettingsProvider
  {
    public IProperty<bool> IsAutoSaveEnabled { get; } = new Property<bool>("IsAutoSaveEnabled", false);
  }
}
