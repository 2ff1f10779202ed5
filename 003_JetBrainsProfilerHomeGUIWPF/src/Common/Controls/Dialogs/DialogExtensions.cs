/*
 * Shows a window without blocking and returns a task that completes on Closed with whatever
 * getDialogResult gives at that moment.
 */
using System;
using System.Threading.Tasks;
using System.Windows;

namespace JetBrains.Profiler.Home.GUI.WPF.Common.Controls.Dialogs
{
  public static class DialogExtensions
  {
    public static Task<TResult> ShowDialog<TResult>(this Window dialogWindow, Func<TResult> getDialogResult)
    {
      var result = new TaskCompletionSource<TResult>();
      dialogWindow.Show();
      dialogWindow.Closed += (sender, args) => result.SetResult(getDialogResult());
      return result.Task;
    }
  }
}
