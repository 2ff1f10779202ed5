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

  /// <summary>
  /// The progress of a task and what it does now.
  /// </summary>
  public sealed class TaskProgress : IProgressIndicator
  {
    public string TaskName { get; set; }

    public void Start(int units)
    {
    }

    public void Advance(double units = 1)
    {
    }
  }

  public sealed class UITaskExecutorRuns
  {
    public UITaskExecutorRuns(TaskThreadAffinity affinity, IThreading threading, IWindowsHookManager hookManager,
      WorkerThreadShop threadShop, IWin32Window parent, Action<Lifetime, bool, object> onSession,
      IColorThemeManager theming, IWindowBranding branding, IMainWindow mainWindow)
    {
    }

    public void ExecuteTask(string title, TaskCancelable cancelable, Action<TaskProgress> task) => task(new TaskProgress {TaskName = title});
  }
}
