/*
 * Adds details about the currently open performance snapshot to an exception's Data dictionary for
 * error reports. With no current snapshot it adds nothing. Otherwise it writes a storage block and
 * an environment block. When the snapshot's container has a PerformanceTabTracker with an active
 * tab, it then writes a third block naming that tab.
 */
namespace JetBrains.dotTrace.Viewer.Components
{
    using System;
    using System.Text;

    using JetBrains.Annotations;
    using JetBrains.Application;
    using JetBrains.Application.Components;
    using JetBrains.Application.ExceptionReport;
    using JetBrains.Application.Parts;
    using JetBrains.Application.Progress;
    using JetBrains.DotTrace.DalInterface.Common;
    using JetBrains.dotTrace.SnapShotApi.Performance;
    using JetBrains.dotTrace.SnapshotsManagement;
    using JetBrains.dotTrace.SnapShotViews.Performance.PerformanceTab;
    using JetBrains.Profiler.Snapshot.Storage;
    using JetBrains.Util;

    [ShellComponent(Instantiation.DemandAnyThreadSafe)]
    public class StorageInfoExceptionReportDataProvider : IExceptionReportDataProvider
    {
        [NotNull] private readonly ISnapshotManager mySnapshotManager;

        public StorageInfoExceptionReportDataProvider([NotNull] ISnapshotManager snapshotManager)
        {
            if (snapshotManager == null)
            {
                throw new ArgumentNullException(nameof(snapshotManager));
            }
            mySnapshotManager = snapshotManager;
        }

        public void ProvideExceptionData(Exception ex)
        {
            var sb = new StringBuilder();
            // The direct cast requires any current snapshot to be a PerformanceSnapshot; a null
            // value passes the cast and is handled just below.
            var currentSnapshot = (PerformanceSnapshot)mySnapshotManager.CurrentSnapshot.Value;
            if (currentSnapshot == null)
            {
                return;
            }
            var indexPath = currentSnapshot.IndexFile;

            // Each block is added to the exception's data, then the builder is reset for the next.
            sb.Length = 0;
            sb.AppendFormat("Path: {0}\n", indexPath);
            // Size comes from SnapshotUtil.GetLength on the index file, run with a null progress
            // indicator because no progress is shown while building a report.
            sb.AppendFormat("Size: {0}\n", SnapshotUtil.GetLength(NullProgressIndicator.Create(), indexPath));
            sb.AppendFormat("Is sampling: {0}\n", currentSnapshot.IsSamplingMode ? "yes" : "no");
            sb.AppendFormat("Measure Unit: {0}\n", currentSnapshot.TimeResolution);
            // The section count is the length of the raw snapshot's Groups array.
            sb.AppendFormat("Sections #: {0}\n", currentSnapshot.RawSnapshot.Groups.Length);
            ex.Data["Snapshot storage"] = sb.ToString();

            var environment = currentSnapshot.Environment;
            sb.Length = 0;
            sb.AppendFormat("Command line: {0}\n", environment.CommandLine);
            sb.AppendFormat("OS: {0}\n", environment.OsName);
            sb.AppendFormat("Profiler: {0}\n", environment.BuildVersion);
            sb.AppendFormat(".NET runtime: {0}\n", environment.RuntimeName);
            ex.Data["Snapshot environment"] = sb.ToString();

            // TryGetComponent lets the tab block be skipped when the tracker is absent; the
            // storage and environment blocks are already stored in ex.Data by then, so an early
            // return keeps them.
            var tracker = currentSnapshot.ComponentContainer.TryGetComponent<PerformanceTabTracker>();
            if (tracker == null)
            {
                return;
            }

            var tabData = tracker.ActiveTabDataSink.Value;
            if (tabData == null)
            {
                return;
            }
            var viewType = tabData.ActiveTab.GetValue().Type;
            sb.Length = 0;
            // Written as root name and view type: a tab root named R showing view type T gives
            // "Tab: R/T".
            sb.AppendFormat("Tab: {0}/{1}\n", tabData.TabRoot.Name, viewType);
            ex.Data["Snapshot tab"] = sb.ToString();
        }
    }
}
