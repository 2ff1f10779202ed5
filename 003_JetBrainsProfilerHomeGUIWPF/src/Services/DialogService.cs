/*
 * Carries out dialog requests on WPF: message boxes through a native call, file and folder pickers
 * through the injected common file dialogs, and modal content, text-edit and wizard windows. The
 * window dialogs share one pattern. Each one creates a branded window and subscribes a
 * Signal<bool> on a per-dialog lifetime, so that a fired result sets DialogResult, closes the
 * window and ends that lifetime. It then sizes the window from the options, builds the content
 * control under that lifetime, picks an owner and blocks in ShowDialog. A window closed without a
 * result is reported as false.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using JetBrains.Annotations;
using JetBrains.Application.BuildScript.Application;
using JetBrains.Application.Threading;
using JetBrains.Application.UI.Components.UIApplication;
using JetBrains.Application.UI.Controls.FileSystem;
using JetBrains.Collections.Viewable;
using JetBrains.Common.UI.WPF.UIInteractive;
using JetBrains.Common.Util.DataPipes;
using JetBrains.Interop.WinApi;
using JetBrains.Lifetimes;
using JetBrains.Profiler.Home.Presentation.Common.Controls.Dialogs;
using JetBrains.Profiler.Home.Presentation.Interface.ViewModels;
using JetBrains.UI.Components;
using JetBrains.UI.Extensions;
using JetBrains.UI.StdApplicationUI;
using JetBrains.Util;
using JetBrains.Profiler.Home.GUI.WPF.Common.Controls.Dialogs;
using MessageBox = JetBrains.Util.MessageBox;
using MessageBoxOptions = JetBrains.Profiler.Home.Presentation.Common.Controls.Dialogs.MessageBoxOptions;

namespace JetBrains.Profiler.Home.GUI.WPF.Services
{
    /// <summary>
    /// This service opens several standard windows such as open/save file. 
    /// </summary>
    public class DialogService : IDialogService
    {
        /// <summary>
        /// Used only by TryGetOwnerWindow, to scope the NullMainWindow passed to the owner lookup.
        /// </summary>
        private readonly Lifetime myLifetime;
        private readonly ICommonFileDialogs myFileDialogs;
        private readonly IWindowBranding myWindowBranding;
        private readonly IThreading myThreading;
        private readonly IApplicationModalState myModalState;
        private readonly TopLevelControlFactory myTopLevelControlFactory;

        
        /// <summary>
        /// Each reference dependency is required; the first null one throws ArgumentNullException
        /// naming that parameter.
        /// </summary>
        public DialogService(
            Lifetime lifetime, 
            [NotNull] ICommonFileDialogs fileDialogs,
            [NotNull] IWindowBranding windowBranding,
            [NotNull] IThreading threading,
            [NotNull] IApplicationModalState modalState,
            [NotNull] TopLevelControlFactory topLevelControlFactory)
        {
            myLifetime = lifetime;
            myFileDialogs = fileDialogs ?? throw new ArgumentNullException(nameof(fileDialogs));
            myWindowBranding = windowBranding ?? throw new ArgumentNullException(nameof(windowBranding));
            myThreading = threading ?? throw new ArgumentNullException(nameof(threading));
            myModalState = modalState ?? throw new ArgumentNullException(nameof(modalState));
            myTopLevelControlFactory = topLevelControlFactory ?? throw new ArgumentNullException(nameof(topLevelControlFactory));
        }

        /// <summary>
        /// Shows a native message box owned by the current modal owner window and reports true only
        /// when the user picked OK or Yes. The caption is the box title; owner is not used.
        /// </summary>
        public async unsafe Task<bool> ShowMessageDialog([NotNull] string message, [NotNull] string caption, MessageBoxOptions options, object owner = null)
        {
            // A null or an empty message both throw; the caption may be empty but not null.
            if (string.IsNullOrEmpty(message)) throw new ArgumentNullException(nameof(message));
            if (caption == null) throw new ArgumentNullException(nameof(caption));

            // Scopes the NullMainWindow given to the owner lookup, and is terminated in finally
            // even when ShowCore throws.
            using var uiLifetimeDefinition = new LifetimeDefinition();
            try
            {
                var lifetime = uiLifetimeDefinition.Lifetime;

                var ownerHandle = myModalState.GetDialogOwnerHandle(myThreading, new NullMainWindow(lifetime));
                // The owner handle goes to the native call as a raw pointer, which is why the
                // method is marked unsafe.
                var result = MessageBox.ShowCore((void*)ownerHandle, message, caption, options);

                // Example: Yes gives true, while No and Cancel both give false, so callers cannot
                // tell those two apart.
                return result is DialogBoxCommandId.IDOK or DialogBoxCommandId.IDYES;
            }
            finally
            {
                uiLifetimeDefinition.Terminate();
            }
        }

        /// <summary>
        /// Shared body of both content-dialog entry points. alwaysShow and alwaysShowText are
        /// passed unchanged to ContentDialogVm.
        /// </summary>
        private async Task<ContentDialogResult<TContent>> ShowContentDialogInternal<TContent>(
            [NotNull] TContent content,
            [CanBeNull] IDataController<bool> alwaysShow,
            [CanBeNull] string alwaysShowText,
            [CanBeNull] object owner = null,
            [CanBeNull] DialogOptions options = null)
            where TContent : class
        {
            if (content is null) throw new ArgumentNullException(nameof(content));
          
            var dialogWindow = new ContentDialogWindow();
            myWindowBranding.SetIconWpf(dialogWindow);

            // Content implementing IControlledDialogVm supplies its own signal and can close the
            // dialog itself. Other content gets a fresh signal, and the flag passed to
            // ContentDialogVm records which case applies.
            var controlledVm = content as IControlledDialogVm;
            var resultSignal = controlledVm != null ? controlledVm.DialogResultSignal : new Signal<bool>();
            // A controlled content whose signal is null is rejected before any window is shown.
            if (resultSignal == null)
                throw new ArgumentNullException(nameof(IControlledDialogVm.DialogResultSignal));
            
            // Ends when a result is accepted or the window is closed, which also removes the signal
            // subscription and disposes the control created for the window.
            using var dialogLifetime = Lifetime.Define("DialogService");
            resultSignal.Advise(dialogLifetime.Lifetime, result =>
            {
                // An accepted result is held back while validation fails: the handler returns, the
                // window stays open and the subscription stays alive for another attempt. A false
                // result closes without validating.
                if (result)
                {
                    // validate dialog content if it supports validation
                    if (content is IValidatableVm validatableVm && !validatableVm.Validate())
                        return;
                }

                // DialogResult is set before closing so that ShowDialog below returns this value.
                dialogWindow.DialogResult = result;
                dialogWindow.Close();
                dialogLifetime.Terminate();
            });

            // Without options, the window keeps its own title and size.
            if (options != null)
            {
                dialogWindow.Title = options.WindowTitle;
                dialogWindow.Width = options.WindowWidth;
                // The caption height is added so the requested height goes to the content area.
                // For example, WindowHeight 300 with a caption height of 23 gives 323.
                dialogWindow.Height = options.WindowHeight + SystemParameters.WindowCaptionHeight;
            }

            var dialogVm = new ContentDialogVm<TContent>(
                content,
                resultSignal, 
                controlledVm != null,
                alwaysShow,
                alwaysShowText);
            // The control is built under the dialog lifetime and must exist before ShowDialog,
            // which blocks until the window closes.
            dialogWindow.Content = myTopLevelControlFactory.CreateControl(dialogLifetime.Lifetime, dialogVm).Control;
            dialogWindow.DataContext = dialogVm;
            // The owner has to be set before the window is shown.
            dialogWindow.Owner = TryGetOwnerWindow(owner);
            dialogWindow.ShowDialog();
            // Closing from the title bar leaves DialogResult null, which is reported as false. The
            // content object is returned in both cases so callers can read its state.
            return new ContentDialogResult<TContent>(dialogWindow.DialogResult ?? false, content);
        }

        /// <summary>
        /// Picks the owner in this order: owner if it is a WPF Window, then the WPF window behind
        /// the modal owner handle, then the application's main window. An owner object that is not
        /// a Window is ignored.
        /// </summary>
        private unsafe Window TryGetOwnerWindow(object owner)
        {
            var ownerHandle = myModalState.GetDialogOwnerHandle(myThreading, new NullMainWindow(myLifetime));
            // A null result here falls through to Application.Current.MainWindow.
            var modalOwnerWindow = WindowUtil.TryGetWpfWindow(ownerHandle.ToPointer());

            return owner as Window ?? modalOwnerWindow ?? global::System.Windows.Application.Current.MainWindow;
        }

        public async Task<string> ShowSaveFileDialog(object owner = null, SaveFileDialogOptions options = null)
        {
            // An unparsable or missing starting directory becomes an empty path and is then passed
            // as null so the dialog uses its default location.
            var directory = FileSystemPath.TryParse(options?.Directory, FileSystemPathInternStrategy.INTERN);
            // Each filter becomes one ChooseFileType with its extensions and name. Missing options
            // or filters give an empty array, not null.
            var filters = options?.Filters?.Select(filter => new ChooseFileType(filter.Extensions.ToArray(), filter.Name)).ToArray()
                          ?? Array.Empty<ChooseFileType>();

            // With no options the title is null. A null file result becomes a null path for the
            // caller.
            var file = myFileDialogs.BrowseForSaveFile(options?.Title, filters, directory.IsNotEmpty ? directory : null, null);
            return file?.FullPath;
        }

        public async Task<string> ShowOpenFileDialog(object owner = null, OpenFileDialogOptions options = null)
        {
            // Same handling of the directory and the filters as in ShowSaveFileDialog.
            var directory = FileSystemPath.TryParse(options?.Directory, FileSystemPathInternStrategy.INTERN);
            var filters = options?.Filters?.Select(filter => new ChooseFileType(filter.Extensions.ToArray(), filter.Name)).ToArray()
                          ?? Array.Empty<ChooseFileType>();

            var file = myFileDialogs.BrowseForOpenFile(options?.Title, filters, directory.IsNotEmpty ? directory : null);
            return file?.FullPath;
        }

        public async Task<string> ShowOpenFolderDialog(object owner = null, OpenFolderDialogOptions options = null)
        {
            var directory = FileSystemPath.TryParse(options?.Directory, FileSystemPathInternStrategy.INTERN);

            // Folder selection takes no filters; the starting directory follows the same
            // empty-to-null rule.
            var folder = myFileDialogs.BrowseForFolder(options?.Title, directory.IsNotEmpty ? directory : null, null);
            return folder?.FullPath;
        }

        public async Task<bool> ShowWizardDialog(Lifetime lifetime, IWizardPage[] pages, object owner = null, WizardOptions options = null)
        {
          // Both a null and an empty page array throw ArgumentNullException; the empty case
          // carries a message.
          if (pages == null)
            throw new ArgumentNullException(nameof(pages));
          if (pages.Length == 0)
            throw new ArgumentNullException(nameof(pages), "Wizard should contain at least one page");

          // Nested in the caller's lifetime, so ending the caller's lifetime also ends the
          // subscription and the content control. Disposal at method exit ends it when the window
          // closed without a signal.
          using var wizardLifetime = lifetime.CreateNested();
          var wizardWindow = new WizardWindow();
          myWindowBranding.SetIconWpf(wizardWindow);

          var resultSignal = new Signal<bool>();
          // Unlike content dialogs, any result closes the wizard at once; no validation runs here.
          resultSignal.Advise(wizardLifetime.Lifetime, result =>
          {
            wizardWindow.DialogResult = result;
            wizardWindow.Close();
            wizardLifetime.Terminate();
          });

          if (options != null)
          {
            wizardWindow.Title = options.WindowTitle;
            wizardWindow.Width = options.WindowWidth;
            wizardWindow.Height = options.WindowHeight + SystemParameters.WindowCaptionHeight;
          }

          // WizardVm receives the same lifetime and the result signal that closes the window.
          var dialogVm = new WizardVm(wizardLifetime.Lifetime, pages, resultSignal);
          wizardWindow.Content = myTopLevelControlFactory.CreateControl(wizardLifetime.Lifetime, dialogVm).Control;
          wizardWindow.DataContext = dialogVm;
          wizardWindow.Owner = TryGetOwnerWindow(owner);
          wizardWindow.ShowDialog();
          // A wizard closed from the title bar, without a signal, returns false.
          return wizardWindow.DialogResult ?? false;
        }

      public async Task<TextEditDialogResult> ShowTextEditDialog(string text, object owner = null, [CanBeNull] DialogOptions options = null)
      {
        // Follows the content-dialog pattern with a fresh signal and no validation.
        // ContentDialogVm gets false for the controlled flag and no always-show option.
        var dialogWindow = new ContentDialogWindow();
        myWindowBranding.SetIconWpf(dialogWindow);

        var resultSignal = new Signal<bool>();

        using var dialogLifetime = Lifetime.Define("DialogService");
        resultSignal.Advise(dialogLifetime.Lifetime, result =>
          {
            dialogWindow.DialogResult = result;
            dialogWindow.Close();
            dialogLifetime.Terminate();
          });

        if (options != null)
        {
          dialogWindow.Title = options.WindowTitle;
          dialogWindow.Width = options.WindowWidth;
          dialogWindow.Height = options.WindowHeight + SystemParameters.WindowCaptionHeight;
        }

        // The text is wrapped in TextEditDialogVm, whose Text value is read after the window
        // closes.
        var contentVm = new TextEditDialogVm(text);

        var dialogVm = new ContentDialogVm<TextEditDialogVm>(contentVm, resultSignal, false, null, null);
        dialogWindow.Content = myTopLevelControlFactory.CreateControl(dialogLifetime.Lifetime, dialogVm).Control;
        dialogWindow.DataContext = dialogVm;
        dialogWindow.Owner = TryGetOwnerWindow(owner);
        dialogWindow.ShowDialog();

        // The current text is returned whether or not the dialog was accepted, so callers must
        // check the flag before using it.
        return new TextEditDialogResult(dialogWindow.DialogResult ?? false, contentVm.Text.Value);
      }

      public Task<ContentDialogResult<TContent>> ShowContentDialog<TContent>([NotNull] TContent content, [CanBeNull] object owner = null, [CanBeNull] DialogOptions options = null) where TContent : class
      {
        // Passes null for both always-show arguments; the internal method checks content.
        return ShowContentDialogInternal(content, null, null, owner, options);
      }

      public Task<ContentDialogResult<TContent>> ShowContentDialogOptional<TContent>([NotNull] TContent content, [NotNull] IDataController<bool> alwaysShow, [NotNull] string alwaysShowText, [CanBeNull] object ownerWindow = null, [CanBeNull] DialogOptions options = null) where TContent : class
      {
        // Both always-show arguments are required here, unlike in ShowContentDialog; content is
        // checked by the internal method.
        if (alwaysShow == null) throw new ArgumentNullException(nameof(alwaysShow));
        if (alwaysShowText == null) throw new ArgumentNullException(nameof(alwaysShowText));

        return ShowContentDialogInternal(content, alwaysShow, alwaysShowText, ownerWindow, options);
      }
    }
}
