/*
 * Holds one warning view model for the component's lifetime and shows it by setting its visibility
 * flag; nothing here hides it again.
 */
using JetBrains.Application;
using JetBrains.Application.Parts;
using JetBrains.DotTrace.ViewModel;
using JetBrains.DotTrace.ViewModel._New.Other;

namespace JetBrains.Timeline.Standalone.Product.ViewModel._22._1_REMOVE_Or_Rework.Annotations
{
  [ShellComponent(Instantiation.DemandAnyThreadSafe)]
  public class ViewerMigrationWarningViewModelBuilder : IViewerMigrationWarningViewModelBuilder
  {
    public ViewerMigrationWarningVm Data { get; } = new ViewerMigrationWarningVm();

    public void Show(object owner) => Data.IsVisible.Value = true;
  }
}
