/*
 * Derives the tab layout mode from the current snapshot as a chain of data providers. The mode is
 * Empty until the snapshot's UI loading stages report UiReady. After that it is Normal if the
 * snapshot has no structure validator or the validator calls it valid, and Error otherwise. In
 * every branch shown the string half of the pair is empty.
 */
namespace JetBrains.dotTrace.Viewer.Components.TabLayout
{
    using JetBrains.Application;
    using JetBrains.Application.Components;
    using JetBrains.Common.UI.Shell.Standalone.TabLayout;
    using JetBrains.Common.Util.DataPipes;
    using JetBrains.dotTrace.SnapshotsManagement;
    using JetBrains.dotTrace.SnapShotViews.Performance.UiLoadingStates;
    using JetBrains.Util;

    using ISnapshot = JetBrains.dotTrace.SnapShotApi.ISnapshot;
    using ISnapshotStructureValidator = JetBrains.dotTrace.SnapShotApi.ISnapshotStructureValidator;

    [ShellComponent]
    public class TabLayoutModeSelector
    {
        public TabLayoutModeSelector(ISnapshotManager snapshotManager)
        {
            var snapshotP = snapshotManager.CurrentSnapshot.ToDataProvider();

            // Both pipelines fall back to a null component instead of failing when the snapshot's
            // container does not provide the requested interface.
            var uiLoadingStatesP =
                snapshotP.TransformSafe(s => s.ComponentContainer.TryGetComponent<IUiLoadingStages>(),
                                        (IUiLoadingStages)null)
                         .SelectSafe(s => s.UiReady);

            var structureValidatorP =
                snapshotP.TransformSafe(s => s.ComponentContainer.TryGetComponent<ISnapshotStructureValidator>(),
                                        (ISnapshotStructureValidator)null);

            CurrentLayoutMode =
                uiLoadingStatesP
                .IfFalse(ConstructorEx.AsDataProvider(Pair.Of(LayoutMode.Empty, "")))
                .Else(structureValidatorP.Transform(v => Pair.Of(v == null || v.IsSnapshotValid
                                                                 ? LayoutMode.Normal
                                                                 : LayoutMode.Error,
                                                                 "")));
        }

        public IDataProvider<Pair<LayoutMode, string>> CurrentLayoutMode
        {
            get;
        }
    }
}
