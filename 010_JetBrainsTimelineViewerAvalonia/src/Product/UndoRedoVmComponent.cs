/*
 * Exposes the undo/redo filter history of the snapshot the tracker reports as active. IsVisible
 * and Filters are published from one shared stream of filter collections.
 */
using System.Collections.Generic;
using JetBrains.Application;
using JetBrains.Application.Components;
using JetBrains.Application.Parts;
using JetBrains.Common.Util.DataPipes;
using JetBrains.DotTrace.DataStructures.ViewModelSharedInterfaces;
using JetBrains.DotTrace.ViewModel.UndoRedo;

namespace JetBrains.TimelineViewer.Avalonia.Product
{
  [ShellComponent(Instantiation.DemandAnyThreadSafe)]
  public class UndoRedoVmComponent : IUndoRedoVm
  {
    public UndoRedoVmComponent(IActiveSnapshotComponentTracker tracker)
    {
      // A null snapshot, a missing undo/redo component or null filters all give null.
      var filters = tracker.Provider
        .Transform(x => x?.TryGetComponent<ISnapshotUndoRedoVm>()?.Filters);
      // A null count makes the lifted comparison null > 0 false, so the notifier is visible only
      // when at least one filter exists.
      IsVisible = filters.Transform(x => x?.Count > 0).Publish();
      Filters = filters.Publish();
    }

    public IDataNotifier<bool> IsVisible { get; }

    public IDataNotifier<IReadOnlyCollection<FilterHistoryVm>> Filters { get; }
  }
}
