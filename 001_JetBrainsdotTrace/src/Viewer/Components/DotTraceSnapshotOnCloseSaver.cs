/*
 * Asks whether to keep a temporary snapshot when the application is about to close. The
 * constructor subscribes CanClose to DotTraceCloseUpController, whose false result vetoes closing,
 * and that controller allows one subscriber at a time. Closing goes ahead with no prompt when
 * autosave is on or the snapshot is not a temporary recent entry. Otherwise Yes saves through
 * save-as, No hides and removes the entry, and Cancel blocks the close. Temporary files are
 * deleted by a one-shot subscription that waits until the current snapshot becomes null.
 */
using System;
using JetBrains.Annotations;
using JetBrains.Application;
using JetBrains.Application.Environment;
using JetBrains.Application.Parts;
using JetBrains.Application.Progress;
using JetBrains.Application.Threading;
using JetBrains.Application.Threading.Tasks;
using JetBrains.Common.SnapshotManagement;
using JetBrains.Common.SnapshotManager;
using JetBrains.DataFlow;
using JetBrains.DotTrace.DataStructures.Resources;
using JetBrains.DotTrace.Features.ShellComponents.BothSides.Settings;
using JetBrains.DotTrace.Features.ShellComponents.ViewerSide.Settings;
using JetBrains.dotTrace.SnapshotsManagement;
using JetBrains.Lifetimes;
using JetBrains.Profiler;
using JetBrains.Profiler.Snapshot.Interface;
using JetBrains.Profiler.Snapshot.Storage;
using JetBrains.Threading;
using JetBrains.dotTrace.SnapShotApi;
using JetBrains.dotTrace.SnapShotApi.Performance;
using JetBrains.Util;
using JetBrains.Util.Logging;

namespace JetBrains.dotTrace.Viewer.Components
{
  [SnapshotComponent("", Instantiation.ContainerSyncPrimaryThread)]
  public class DotTraceSnapshotOnCloseSaver
  {
    [NotNull] private readonly ISnapshotsSettingsProvider mySettingsProvider;
    [NotNull] private readonly IRecentSnapshotsStorage mySnapshotsInfoStorage;
    [NotNull] private readonly PerformanceSnapshot mySnapshotInfo;
    [NotNull] private readonly ISnapshotManager mySnapshotManager;

    public DotTraceSnapshotOnCloseSaver(Lifetime lifetime,
      [NotNull] DotTraceCloseUpController closeUpController,
      [NotNull] IDotTraceSnapshotsSettingsProvider settingsProvider,
      [NotNull] IRecentSnapshotsStorage snapshotsInfoStorage,
      [NotNull] PerformanceSnapshot snapshotInfo,
      [NotNull] ISnapshotManager snapshotManager)
    {
      // The [NotNull] annotations are backed by explicit checks that throw.
      if (closeUpController == null) throw new ArgumentNullException("closeUpController");
      if (settingsProvider == null) throw new ArgumentNullException("settingsProvider");
      if (snapshotsInfoStorage == null) throw new ArgumentNullException("snapshotsInfoStorage");
      if (snapshotInfo == null) throw new ArgumentNullException("snapshotInfo");
      if (snapshotManager == null) throw new ArgumentNullException("snapshotManager");

      mySettingsProvider = settingsProvider;
      mySnapshotsInfoStorage = snapshotsInfoStorage;
      mySnapshotInfo = snapshotInfo;
      mySnapshotManager = snapshotManager;

      // Lasts for this component's lifetime; while it is active, any other Subscribe call on the
      // controller throws.
      closeUpController.Subscribe(lifetime, CanClose);
    }

    private readonly ILogger myLogger = Logger.GetLogger<DotTraceSnapshotOnCloseSaver>();

    public bool CanClose()
    {
      // With autosave on there is nothing to ask, so closing is allowed.
      if (mySettingsProvider.IsAutoSaveEnabled.Value)
        return true;

      return myLogger.Catch(() =>
                              {
                                IRecentSnapshot recentSnapshotItem;
                                // A snapshot with no record in recent-snapshot storage, or one not
                                // marked temporary, never triggers the prompt.
                                if (!mySnapshotsInfoStorage.TryLoadReadonlySnapshot(mySnapshotInfo.IndexFile, out recentSnapshotItem))
                                  return true;
                                if (!recentSnapshotItem.IsTemporary.Value)
                                  return true;
                                // Read before saving or hiding, and used later to delete the
                                // temporary files.
                                var tempSnapshotIndexFilePath = recentSnapshotItem.IndexFilePath.Value;
                                
                                var saveAnswer = MessageBox.ShowYesNoCancel(UIResources.SaveSnapshot_Question);
                                if (saveAnswer != null)
                                {
                                  // On Yes, the close proceeds according to SaveSnapshotAs's
                                  // result. Its callback marks the record as saved at the new path
                                  // and schedules deletion of the temporary files, but keeps the
                                  // record.
                                  if (saveAnswer.GetValueOrDefault())
                                    return mySnapshotManager.SaveSnapshotAs(mySnapshotInfo,
                                                                   savedSnapshotPath =>
                                                                     {
                                                                       mySnapshotsInfoStorage.TrySetSnapshotAsSaved(recentSnapshotItem, savedSnapshotPath);
                                                                       DeleteTemporarySnapshotFromDisk(tempSnapshotIndexFilePath);
                                                                     },
                                                                   recentSnapshotItem.CreateExportFileName());
                                  // On No, the record is hidden and marked removed, and the
                                  // deferred deletion also removes the record from storage.
                                  mySnapshotsInfoStorage.TryHideSnapshotAndMarkRemoved(recentSnapshotItem);
                                  DeleteTemporarySnapshotFromDisk(tempSnapshotIndexFilePath, recentSnapshotItem);
                                  return true;
                                }

                                // Cancel (a null answer) vetoes closing.
                                return false;
                              }, ExceptionOrigin.CurrentProject);
    }

    /// <summary>
    /// Deletion is deferred until CurrentSnapshot changes from a non-null snapshot to null, so no
    /// files are removed while a snapshot is still current.
    /// </summary>
    private void DeleteTemporarySnapshotFromDisk(FileSystemPath indexFilePath, [CanBeNull] IRecentSnapshot recentSnapshotToDelete = null)
    {
      // Parented to Eternal, so the subscription stays alive until it is terminated explicitly
      // below.
      var adviseOnce = Lifetime.Define(Lifetime.Eternal, "Advise once lifetime");
      mySnapshotManager.CurrentSnapshot.Change.Advise(adviseOnce.Lifetime, arg =>
      {
        // Requires both an old and a new value, so a notification without an old value does
        // nothing.
        if (arg.HasOld && arg.HasNew && arg.New == null && arg.Old != null)
        {
          myLogger.CatchSilent(() =>
          {
            SnapshotUtil.Delete(NullProgressIndicator.Create(), indexFilePath, true);
            if (recentSnapshotToDelete != null)
            {
              mySnapshotsInfoStorage.TryRemoveSnapshot(recentSnapshotToDelete);
            }
          });
          // Terminating after the first matching change makes the subscription fire once.
          adviseOnce.Terminate();
        }
      });
    }
  }
}
