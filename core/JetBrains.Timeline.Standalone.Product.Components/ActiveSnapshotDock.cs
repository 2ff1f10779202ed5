/*
 * Offers dock content whose View follows the tracker's active snapshot provider and yields that
 * snapshot's SnapshotContentVm.
 */
using JetBrains.Application;
using JetBrains.Application.Parts;
using JetBrains.Application.UI.ToolWindowManagement;
using JetBrains.Common.Util.DataPipes;
using JetBrains.DotTrace.DataStructures.ViewModelSharedInterfaces;
using JetBrains.Timeline.Standalone.Product.ViewModel;

namespace JetBrains.Timeline.Standalone.Product.Components
{
  /// <summary>
  /// Docks the view of the active snapshot state in the main window.
  /// </summary>
  [ShellComponent(Instantiation.DemandAnyThreadSafe)]
  public class ActiveSnapshotDock : IDockContentProvider
  {
    public ActiveSnapshotDock(IActiveSnapshotComponentTracker tracker)
    {
      // The ?. turns an absent active snapshot into a null view instead of a call on null.
      View = tracker.Provider.Transform(x => x?.TryGetComponent<SnapshotContentVm>()).Publish();
    }

    public IDataNotifier<SnapshotContentVm> View { get; }

    /// <summary>
    /// The component itself is the dock content, so the dock reaches View through this instance.
    /// </summary>
    public object Content => this;
  }
}
