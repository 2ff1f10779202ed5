/*
 * Holds the migration warning's fixed text and a settable flag for showing it.
 */
using JetBrains.DataFlow;

namespace JetBrains.DotTrace.ViewModel._New.Other
{
  public sealed class ViewerMigrationWarningVm
  {
    public string Text => "Performance snapshots of the legacy viewer open in this viewer too.";

    public IProperty<bool> IsVisible { get; } = new Property<bool>(nameof(IsVisible));
  }
}
