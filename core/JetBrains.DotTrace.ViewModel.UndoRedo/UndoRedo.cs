using System.Collections.Generic;
using JetBrains.Common.Util.DataPipes;

namespace JetBrains.DotTrace.ViewModel.UndoRedo
{
  /// <summary>
  /// A filter that was applied to the snapshot, in the order of the history.
  /// </summary>
  public sealed class FilterHistoryVm
  {
    public FilterHistoryVm(string text) { Text = text; }

    public string Text { get; }
  }

  /// <summary>
  /// The filter history of one snapshot state.
  /// </summary>
  public interface ISnapshotUndoRedoVm
  {
    IReadOnlyCollection<FilterHistoryVm> Filters { get; }
  }

  public sealed class SnapshotUndoRedoVm : ISnapshotUndoRedoVm
  {
    public SnapshotUndoRedoVm(IReadOnlyCollection<FilterHistoryVm> filters) { Filters = filters; }

    public IReadOnlyCollection<FilterHistoryVm> Filters { get; }
  }

  /// <summary>
  /// The undo/redo bar of the active snapshot.
  /// </summary>
  public interface IUndoRedoVm
  {
    IDataNotifier<bool> IsVisible { get; }
    IDataNotifier<IReadOnlyCollection<FilterHistoryVm>> Filters { get; }
  }
}
