using JetBrains.Annotations;
using JetBrains.DotTrace.ViewModel._New.Other;
using JetBrains.DotTrace.ViewModel.UndoRedo;
using JetBrains.Standalone.Shell.Avalonia.Layout;

namespace JetBrains.Timeline.Standalone.Avalonia.Components
{
  /// <summary>
  /// The viewer's main content: the migration warning, the snapshot tabs, the undo/redo bar and
  /// the docked content.
  /// </summary>
  public sealed class MainContentWrapperVm
  {
    public MainContentWrapperVm([CanBeNull] ViewerMigrationWarningVm migrationWarning, [NotNull] IDocumentSelector documents,
      [NotNull] IUndoRedoVm undoRedo, [CanBeNull] object content)
    {
      MigrationWarning = migrationWarning;
      Documents = documents;
      UndoRedo = undoRedo;
      Content = content;
    }

    public ViewerMigrationWarningVm MigrationWarning { get; }
    public IDocumentSelector Documents { get; }
    public IUndoRedoVm UndoRedo { get; }
    public object Content { get; }
  }
}
