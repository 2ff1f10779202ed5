/*
 * Opens a snapshot file from the UI thread, deciding between this instance and the performance
 * snapshot viewer. When the file is already current here, Open stops, and when another instance
 * shows it in the standalone legacy viewer, the file is handed to that viewer. With no current
 * snapshot, it probes the file with ProbingSnapshotReader, converts a version mismatch into a
 * sibling file under a cancelable progress task, reports probe failures through the snapshot
 * manager UI, and then loads the file into the snapshot manager. If a snapshot is already current,
 * the file goes to the viewer instead.
 */
using JetBrains.Annotations;
using System;
using System.Windows.Forms;
using JetBrains.Application;
using JetBrains.Application.Parts;
using JetBrains.Application.Threading;
using JetBrains.Application.Progress;
using JetBrains.Application.UI.Components;
using JetBrains.Application.UI.Components.OwnerWindows;
using JetBrains.Application.UI.Progress;
using JetBrains.Common.Util.Shell;
using JetBrains.Common.Util.Shell.ViewerHelpers;
using JetBrains.Controls.Progress;
using JetBrains.DataFlow;
using JetBrains.DotTrace.Features.ShellComponentsViewerOpener;
using JetBrains.dotTrace.SnapshotsManagement;
using JetBrains.dotTrace.SnapshotConvertorLib;
using JetBrains.UI.Utils;
using JetBrains.UI.SrcView.Progress;
using JetBrains.UI.StdApplicationUI;
using JetBrains.Util;
using ISnapshot = JetBrains.dotTrace.SnapShotApi.ISnapshot;

namespace JetBrains.dotTrace.Viewer.Impl
{
  /// <summary>
  /// Created on first demand rather than at shell start.
  /// </summary>
  [ShellComponent(Instantiation.DemandInitialization)]
  public class SnapshotOpener
  {
    [NotNull] private readonly ISnapshotManager mySnapshotMgr;
    [NotNull] private readonly ISnapshotManagerUi mySnapshotMgrUi;
    [NotNull] private readonly IUIApplication myUiApp;
    [NotNull] private readonly WorkerThreadShop myThreadShop;
    [NotNull] private readonly IRemoteInstanceManager myRemoteInstanceManager;
    [NotNull] private readonly PerformanceSnapshotViewer mySnapshotViewer;
    [NotNull] private readonly ILogger myLogger;

    /// <summary>
    /// Read from the UI application each time it is used.
    /// </summary>
    private IThreading Threading => myUiApp.Threading;

    public SnapshotOpener(
      [NotNull] ISnapshotManager snapshotMgr,
      [NotNull] ISnapshotManagerUi snapshotMgrUi,
      [NotNull] IUIApplication uiApp,
      [NotNull] WorkerThreadShop threadShop,
      [NotNull] IRemoteInstanceManager remoteInstanceManager,
      [NotNull] PerformanceSnapshotViewer snapshotViewer,
      [NotNull] ILogger logger)
    {
      mySnapshotMgr = snapshotMgr;
      mySnapshotMgrUi = snapshotMgrUi;
      myUiApp = uiApp;
      myThreadShop = threadShop;
      myRemoteInstanceManager = remoteInstanceManager;
      mySnapshotViewer = snapshotViewer;
      myLogger = logger;
    }

    private const string cConversionTaskTitle = "Open Snapshot";
    private const string cConversionTaskName = "Converting source snapshot to ";

    /// <summary>
    /// Main entry point for opening snapshot file. Assumes to be called from UI thread.
    /// </summary>
    public bool Open([NotNull] FileSystemPath indexFile, [CanBeNull] string presentableSnapshotName = null, [NotNull] string reason = "int")
    {
      // Returns true when the file was loaded here or an error was shown, and false when it was
      // already current or was passed to mySnapshotViewer.
      if (indexFile.IsNullOrEmpty())
        throw new ArgumentNullException(nameof(indexFile));

      // Both assertions check the UI-thread precondition before any snapshot state is read.
      Threading.ReentrancyGuard.AssertGuarded();
      Threading.Dispatcher.AssertAccess();

      try
      {
        if (HaveThisSnapshotLoadedInCurrentInstance(mySnapshotMgr, indexFile))
          // opening snapshot that is already opened in current instance.
          return false;

        // Both checks must hold: another instance has the file open, and that instance is the
        // standalone legacy viewer; the file is then passed to mySnapshotViewer rather than loaded
        // again.
        if (RemoteInstancesManagerEx.SnapshotAlreadyOpened(myRemoteInstanceManager, indexFile) &&
            PerformanceSnapshotViewer.IsOpenedInStandaloneLegacyViewer(myRemoteInstanceManager, indexFile))
        {
          mySnapshotViewer.Open(indexFile);
          return false;
        }

        // Only the first snapshot is probed and loaded here; once one is current, later files go
        // to the viewer below.
        if (mySnapshotMgr.CurrentSnapshot.Value == null)
        {
          var probingReader = new ProbingSnapshotReader();
          var probeResult = probingReader.ProbeLoad(indexFile);
          switch (probeResult)
          {
            case ProbingSnapshotReader.ProbeResult.Mismatch:
              // The converted copy sits next to the source; if it already exists, conversion is
              // skipped and that file is opened.
              var outputFile = indexFile.ChangeExtension("Converted.dtp");
              if (outputFile.Exists == FileSystemPath.Existence.Missing)
              {
                var converter = new ConvertorSnapshotLoader();
                var parentWin32Window =
                  IMainWindowWin32Ex.TryGetActiveWin32Window(myUiApp.MainWindow);
                var executor = new UITaskExecutorRuns(
                  TaskThreadAffinity.MainThread,
                  myUiApp.Threading,
                  myUiApp.WindowsHookManager,
                  myThreadShop,
                  parentWin32Window,
                  (lifetime, cancelable, session) =>
                  {
                  },
                  myUiApp.Theming,
                  myUiApp.WindowBranding,
                  myUiApp.MainWindow);

                executor.ExecuteTask(
                  cConversionTaskTitle,
                  TaskCancelable.Yes,
                  progress =>
                  {
                    progress.TaskName = cConversionTaskName + outputFile.Name;
                    try
                    {
                      // A cancellation produces no message, and other failures are shown to the
                      // user; in both cases Open still switches to outputFile afterwards.
                      converter.Load(indexFile, outputFile, progress);
                    }
                    catch (OperationCanceledException)
                    {
                    }
                    catch (Exception e)
                    {
                      mySnapshotMgrUi.ShowError("Failed to perform convertor for snapshot data from the previous version of Profiler: " + e.Message);
                    }
                  });
              }
              // Reached whether or not conversion ran, so the converted path replaces the source
              // for the load below.
              indexFile = outputFile;
              break;
            // Each failure result shows a title with probingReader.AuxMessage as detail and
            // returns true, so no load is attempted.
            case ProbingSnapshotReader.ProbeResult.CancelReading:
              mySnapshotMgrUi.ShowError("The format of the snapshot file is not recognized", probingReader.AuxMessage);
              return true;
            case ProbingSnapshotReader.ProbeResult.TimelineFormat:
              mySnapshotMgrUi.ShowError("Unable to open the snapshot.", probingReader.AuxMessage);
              return true;
            case ProbingSnapshotReader.ProbeResult.NoAccess:
            case ProbingSnapshotReader.ProbeResult.CantRead:
              mySnapshotMgrUi.ShowError("Cannot read snapshot file", probingReader.AuxMessage);
              return true;
            case ProbingSnapshotReader.ProbeResult.MultifileNotFound:
              mySnapshotMgrUi.ShowError(probingReader.AuxMessage);
              return true;
          }
          // Continue, and Mismatch after the redirect above, both fall through to here.
          mySnapshotMgr.Open(indexFile, presentableSnapshotName, reason);
          return true;
        }

        // Only one performance session at a time.
        mySnapshotViewer.Open(indexFile);
        return false;
      }
      catch (Exception ex)
      {
        // Any exception is logged and shown to the user, and Open still reports true.
        myLogger.LogExceptionSilently(ex);
        mySnapshotMgrUi.ShowError(ex.Message);
      }
      return true;
    }

    /// <summary>
    /// Matches either the file the snapshot was opened from or the place it was last saved to, so a
    /// saved copy also counts as already loaded.
    /// </summary>
    private static bool HaveThisSnapshotLoadedInCurrentInstance([NotNull] ISnapshotManager snapshotManager, [NotNull] FileSystemPath indexFile)
    {
      var currentSnapshot = snapshotManager.CurrentSnapshot.Value;
      return currentSnapshot != null && (currentSnapshot.IndexFile == indexFile || currentSnapshot.LastSavedLocation == indexFile);
    }
  }
}
