// Stand-in for the maker's modal progress runner: the task runs at once on the calling (main)
// thread, without a progress window.
using System;
using System.Windows.Forms;
using JetBrains.Application.BuildScript.Application;
using JetBrains.Application.Interop.NativeHook;
using JetBrains.Application.Progress;
using JetBrains.Application.StdApplicationUI;
using JetBrains.Application.Threading;
using JetBrains.Application.UI.Components.Theming;
using JetBrains.Lifetimes;

namespace JetBrains.Controls.Progress
{
  public enum TaskThreadAffinity
  {
    MainThread
  }

  public sealed class UITaskExecutorRuns
  {
    public UITaskExecutorRuns(TaskThreadAffinity affinity, IThreading threading, IWindowsHookManager hookManager,
      WorkerThreadShop threadShop, IWin32Window parent, Action<Lifetime, bool, object> onSession,
      IColorThemeManager theming, IWindowBranding branding, IMainWindow mainWindow)
    {
    }

    public void ExecuteTask(string title, TaskCancelable cancelable, Action<IProgressIndicator> task) =>
      task(new NullProgressIndicator {TaskName = title});
  }
}
