using JetBrains.Annotations;
using JetBrains.DotTrace.ViewModel._New.Other;

namespace JetBrains.DotTrace.ViewModel
{
  /// <summary>
  /// The warning that tells users of the legacy viewer where their snapshots open now.
  /// </summary>
  public interface IViewerMigrationWarningViewModelBuilder
  {
    [NotNull] ViewerMigrationWarningVm Data { get; }

    void Show([CanBeNull] object owner);
  }
}
