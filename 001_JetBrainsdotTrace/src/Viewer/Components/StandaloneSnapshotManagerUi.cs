/*
 * Supplies the snapshot manager's user interaction for the standalone viewer: the save prompt
 * before closing, error boxes, the open and save file dialogs for .dtp snapshots, and long tasks
 * with a foreground progress display. Every file dialog and the save prompt are parented to the
 * main window, which is reached through a Lazy. The window is therefore resolved only when the
 * first of them appears. RunTask runs the given delegate through the UI task executor and returns
 * whatever result the delegate stored, or null if it threw or never ran.
 */
namespace JetBrains.dotTrace.Viewer.Components
{
    using System;
    using System.Windows.Forms;

    using JetBrains.Annotations;
    using JetBrains.Application;
    using JetBrains.Application.Parts;
    using JetBrains.Application.Progress;
    using JetBrains.Application.StdApplicationUI;
    using JetBrains.Application.UI.Progress;
    using JetBrains.Common.Util;
    using JetBrains.dotTrace.SnapshotsManagement;
    using JetBrains.Lifetimes;
    using JetBrains.UI.StdApplicationUI;
    using JetBrains.Util;
    using JetBrains.Util.Logging;

    using MessageBox = JetBrains.Util.MessageBox;

    [ShellComponent(Instantiation.DemandAnyThreadSafe)]
    public class StandaloneSnapshotManagerUi : SnapshotManagerUiBase
    {
        private const string InvalidFileNameMessage = "Invalid file name. Snapshot cannot be saved";
        private const string DialogTitle = "Save snapshot";
        private const string Extension = ".dtp";
        private const string DtpFilter = "Performance snapshots (*.dtp)|*.dtp";
        private const string AllFilter = "All files (*.*)|*.*";
        private const string OpenFilter = "Performance snapshots (*.dtp)|*.dtp|All files (*.*)|*.*";

        /// <summary>
        /// The main window is resolved lazily, so building this component does not require the
        /// window to exist yet.
        /// </summary>
        [NotNull]
        private readonly Lazy<IMainWindow> myMainWindow;

        [NotNull]
        private readonly UITaskExecutor myExecutor;

        [NotNull]
        private readonly IForegroundProgressPresenter myForegroundProgressPresenter;

        public StandaloneSnapshotManagerUi([NotNull] Lazy<IMainWindow> mainWindow,
                                           [NotNull] IForegroundProgressPresenter progress,
                                           [NotNull] UITaskExecutor executor)
        {
            myMainWindow = mainWindow ?? throw new ArgumentNullException("mainWindow");
            myForegroundProgressPresenter = progress ?? throw new ArgumentNullException("progress");
            myExecutor = executor ?? throw new ArgumentNullException("executor");
        }

        public override bool? CanCloseSnapshotRequest()
        {
            // The nullable result from the Yes, No and Cancel box is passed straight through to
            // the caller deciding whether to save before closing.
            return MessageBox.ShowYesNoCancel("Save current snapshot?", DialogTitle, myMainWindow.Value.TryGetPrimaryWin32WindowHandle());
        }

        public override void ShowError(string errorStr, string description = null)
        {
            // A description, when given, follows the error on a new line; ("Load failed", "disk
            // full") shows "Load failed\ndisk full". Unlike the dialogs, this box is not given the
            // main window as owner.
            MessageBox.ShowError(string.IsNullOrEmpty(description) ? errorStr : errorStr + "\n" + description);
        }

        public override FileSystemPath OpenSnapshotDialog()
        {
            // CheckFileExists makes the dialog itself refuse names of missing files, so a returned
            // path named an existing file when it was chosen.
            using var dialog = new OpenFileDialog
            {
                Filter = OpenFilter,
                CheckFileExists = true,
            };

            // Any result other than OK, such as Cancel, yields null to the caller.
            if (dialog.ShowDialog(myMainWindow.Value.TryGetPrimaryWin32Window()) != DialogResult.OK)
            {
                return null;
            }

            return FileSystemPath.TryParse(dialog.FileName);
        }

        public override FileSystemPath SaveSnapshotDialog(string preferredName)
        {
            // The suggestion is cut down to a bare name so that DefaultExt and AddExtension append
            // .dtp; for example "C:\snaps\run1.dtp" becomes "run1", and the saved file is
            // "run1.dtp".
            var name = CleanFileName(preferredName);
            using var dialog = new SaveFileDialog
            {
                FileName = name,
                Filter = DtpFilter,
                Title = DialogTitle,
                DefaultExt = Extension,
                AddExtension = true,
            };

            if (dialog.ShowDialog(myMainWindow.Value.TryGetPrimaryWin32Window()) != DialogResult.OK)
            {
                return null;
            }

            var path = FileSystemPath.TryParse(dialog.FileName);
            // A chosen name that does not parse into a usable path is reported to the user, then
            // treated like a cancelled dialog by returning null.
            if (FileSystemPathEx.IsNullOrEmpty(path))
            {
                ShowError(InvalidFileNameMessage);
                return null;
            }

            return path;
        }

        /// <summary>
        /// The result is captured by the lambda and read after ExecuteTask returns, which relies on
        /// the single-threaded executor having run the task by then. Logger.Catch logs any
        /// exception from the delegate instead of letting it propagate, so a failure reaches
        /// callers as a null result.
        /// </summary>
        protected override UiTaskResult<T> RunTask<T>(Lifetime lifetime, UiTaskDelegate<T> uiTask, string taskName, TaskCancelable taskType)
        {
            UiTaskResult<T> result = null;
            myExecutor.SingleThreaded.ExecuteTask(taskName,
                                                  taskType,
                                                  progress =>
                                                      Logger.Catch(() => result = uiTask(lifetime, progress, myForegroundProgressPresenter)));
            return result;
        }

        /// <summary>
        /// Falls back to BuildValidFileName only when the text does not parse as a path; otherwise
        /// just the last component's name without its extension is kept.
        /// </summary>
        private static string CleanFileName(string preliminaryName)
        {
            var result = FileSystemPath.TryParse(preliminaryName);
            return result.IsEmpty ? ValidFilenameHelper.BuildValidFileName(preliminaryName) : result.NameWithoutExtension;
        }
    }
}
