// Stand-in for the maker's UI application state: which window owns the dialogs shown now.
using System;
using JetBrains.Application.StdApplicationUI;
using JetBrains.Application.Threading;

namespace JetBrains.Application.UI.Components.UIApplication
{
  public interface IApplicationModalState
  {
    /// <summary>
    /// The handle of the window a dialog is shown over: the topmost modal one, else the main window.
    /// </summary>
    IntPtr GetDialogOwnerHandle(IThreading threading, IMainWindow mainWindow);
  }
}
