/*
 * Provides the profiler's host and launcher prompts with standard dialogs. GetProgressor shows a
 * system progress dialog tied to a lifetime and, while that lifetime lasts, records the dialog's
 * window handle in a shared box. ShowYesNo uses the current handle as the message box parent, so a
 * question asked during progress is parented to the dialog. Otherwise it passes a zero handle.
 */
using System;
using JetBrains.Annotations;
using JetBrains.Application.Progress;
using JetBrains.Application.StdApplicationUI;
using JetBrains.Application.Threading;
using JetBrains.Lifetimes;
using JetBrains.Profiler.Launcher;
using JetBrains.Profiler.Profile;
using JetBrains.UI.SrcView.Progress;
using JetBrains.UI.StdApplicationUI;
using JetBrains.Util;
using JetBrains.Util.dataStructures;
using JetBrains.Util.Threading.Tasks;

namespace JetBrains.Profiler.InternalLauncher {
  public sealed class WpfHostUI : IHostUI, ILauncherUI {
    /// <summary>
    /// Boxed so GetProgressor and its lifetime action can replace the handle that ShowYesNo reads
    /// later.
    /// </summary>
    [NotNull] readonly Boxed<IntPtr> myParentHandle;
    [NotNull] readonly string myProductName;
    [NotNull] readonly IThreading myThreading;
    [CanBeNull] readonly IMainWindow myMainWindow;

    public WpfHostUI([NotNull] IThreading threading, string productName, [CanBeNull] IMainWindow mainWindow = null) {
      if (threading == null)
        throw new ArgumentNullException(nameof(threading));
      myThreading = threading;
      myProductName = productName;
      myParentHandle = new Boxed<IntPtr>(IntPtr.Zero);
      myMainWindow = mainWindow;
    }

    public bool ShowYesNo(string id, string message, bool defaultButton) {
      if (id == null)
        throw new ArgumentNullException(nameof(id));
      if (message == null)
        throw new ArgumentNullException(nameof(message));
      bool res = false;
      // The message box is shown through the dispatcher, and the captured res carries its answer
      // back to the caller.
      myThreading.Dispatcher.Invoke("WindowsFormsLauncherUI.ShowYesNo",
        () => { res = MessageBox.ShowYesNo(message, myProductName, myParentHandle.Value, defaultButton); });
      return res;
    }

    public IProgressIndicator GetProgressor(Lifetime lifetime) {
      var progressIndicator = new ProgressIndicator(lifetime);

      var window = new SystemProgressDialog(myThreading.Dispatcher, IMainWindowWin32Ex.TryGetPrimaryWin32Window(myMainWindow)) {
        Title = { Value = myProductName },
        IsEstimatingTime = { Value = false },
        IsCancelable = { Value = false },
        IsMarquee = { Value = false },
        IsShownWithoutDelay = { Value = true }
      };

      lifetime.AddDispose(window);
      window.BindToProgressIndicator(lifetime, progressIndicator);

      window.IsRunning.Value = true;

      myParentHandle.Value = window.WindowHandle.Value;
      // Resetting to zero when the lifetime ends keeps later prompts from using a closed dialog as
      // their parent.
      lifetime.AddAction(() => myParentHandle.Value = IntPtr.Zero);

      // Ten units in total: one is advanced at once and the other nine belong to the returned
      // sub-indicator. For example, finishing half of the sub-indicator puts the dialog at 1 + 4.5
      // = 5.5 of 10.
      progressIndicator.Start(10);
      progressIndicator.Advance(1);
      return new SubProgressIndicator(progressIndicator, 9);
    }
  }
}
