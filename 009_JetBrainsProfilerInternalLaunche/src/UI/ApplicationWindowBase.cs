/*
 * Window base that lets its view model close it and lets the DataContext veto a close. The view
 * model's RequestClose event is subscribed while the window is loaded. It marks the close as
 * requested and calls Close unless one is already in progress. OnClosing asks TryClose only for
 * closes the view model did not request.
 */
using System;
using System.ComponentModel;
using System.Windows;
using JetBrains.Common.UI.WPF;
using JetBrains.Common.Util.DataPipes;

namespace JetBrains.Profiler.InternalLauncher.UI.Controls
{
  public class ApplicationWindowBase : Window
  {
    protected bool myCloseRequested;
    private bool myIsClosing;


    public ApplicationWindowBase(IRequestCloseViewModel viewModel)
    {
      viewModel?.AsDataEvent(
          (s, handler) => s.RequestClose += handler,
          (s, handler) => s.RequestClose -= handler)
        .Subscribe(DataProviderEx.CreateIsLoadedProvider(this), _ =>
        {
          myCloseRequested = true;
          // Skipped while OnClosing runs, so Close is not re-entered from inside a close.
          if (!myIsClosing)
            Close();
        });
    }

    protected override void OnClosing(CancelEventArgs e)
    {
      myIsClosing = true;

      if (!myCloseRequested && DataContext is IRequestCloseViewModel viewModel)
        if (!viewModel.TryClose() && !myCloseRequested)
        {
          e.Cancel = true;
        }
        else
        {
          myIsClosing = false;
          return;
        }

      base.OnClosing(e);
      myIsClosing = false;
    }
  }
}
