/*
 * Shell component, created on demand from any thread, that builds prompt dialogs. Its constructor
 * takes the main window, hook manager, UI application and form validators, and rejects any null
 * argument. GetForm then creates a new PromptWinForm on every call, parented to the main window's
 * active Win32 window and wired to those shared services.
 */
using JetBrains.Annotations;
using JetBrains.Application;
using JetBrains.Application.Interop.NativeHook;
using JetBrains.Application.Parts;
using JetBrains.Application.StdApplicationUI;
using JetBrains.Application.UI.Components;
using JetBrains.Application.UI.Validation;
using JetBrains.UI.Controls.Dialogs;
using JetBrains.UI.StdApplicationUI;

using System;

namespace JetBrains.dotTrace.Viewer.Actions
{
  /// <summary>Creates dialog windows.</summary>
  [ShellComponent(Instantiation.DemandAnyThread)]
  public class PromptWinFormHelper
  {
    private readonly IMainWindow myMainWindow;
    private readonly IWindowsHookManager myHookMgr;
    private readonly IUIApplication myUIApp;
    private readonly FormValidators myValidators;

    public PromptWinFormHelper(
      [NotNull] IMainWindow mainWindow,
      [NotNull] IWindowsHookManager hookMgr,
      [NotNull] IUIApplication uiApp, 
      [NotNull] FormValidators validators)
    {
      // Each argument is checked separately, so the exception names the first null parameter
      // found.
      if (mainWindow == null) throw new ArgumentNullException("mainWindow");
      if (hookMgr == null) throw new ArgumentNullException("hookMgr");
      if (uiApp == null) throw new ArgumentNullException("uiApp");
      if (validators == null) throw new ArgumentNullException("validators");
      myMainWindow = mainWindow;
      myHookMgr = hookMgr;
      myUIApp = uiApp;
      myValidators = validators;
    }

    /// <summary>
    /// Returns a fresh form per call and does not cache it; the validator may be null, while title,
    /// label and default value are marked NotNull.
    /// </summary>
    public PromptWinForm GetForm([NotNull] string title, [NotNull] string label,
      [NotNull] string defaultValue, [CanBeNull] Func<string, string> validator)
    {
      return new PromptWinForm(IMainWindowWin32Ex.TryGetActiveWin32Window(myMainWindow), title, label,
        defaultValue, validator, myHookMgr,
        myValidators,
        myUIApp);
    }
  }
}
