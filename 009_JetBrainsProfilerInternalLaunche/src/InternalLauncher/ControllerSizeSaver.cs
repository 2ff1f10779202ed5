/*
 * Stores the controller window's position and size in application-wide settings. The constructor
 * binds one live settings property for the component's lifetime. GetHeight reads the stored
 * height, and BindToWindow links a given window to that same property. The main window is
 * optional, and whatever TryGetActiveWin32Window returns for it is passed on as the window's
 * owner.
 */
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using JetBrains.Application;
using JetBrains.Application.Parts;
using JetBrains.Application.Settings;
using JetBrains.Application.StdApplicationUI;
using JetBrains.Application.Threading;
using JetBrains.DataFlow;
using JetBrains.Lifetimes;
using JetBrains.UI.Settings;
using JetBrains.UI.StdApplicationUI;
using System.Windows;

namespace JetBrains.Profiler.InternalLauncher.InternalLauncher
{
  [ShellComponent(Instantiation.DemandAnyThreadUnsafe)]
  public class ControllerSizeSaver
  {
    private readonly Lifetime myLifetime;
    private readonly IMainWindow myMainWindow;
    private readonly IProperty<OwnedDialogPosition> myPositionAndSize;

    public ControllerSizeSaver(Lifetime lifetime, ISettingsStore settings, IThreading threading,
      [Optional, CanBeNull] IMainWindow mainWindow)
    {
      myLifetime = lifetime;
      myMainWindow = mainWindow;
      // The binding follows the component lifetime, and change notifications for the property
      // arrive on the primary-thread apartment of the given threading service.
      var boundSettingsStore = settings.BindToContextLive(lifetime, ContextRange.ApplicationWide);

      myPositionAndSize =
        boundSettingsStore.GetValueProperty2(lifetime, (ControllerUiSettings s) => s.PositionAndSize,
          ApartmentForNotifications.Primary(threading));
    }

    public double GetHeight()
    {
      return myPositionAndSize.Value.Size.Height;
    }

    public void BindToWindow([NotNull] Window window)
    {
      // Every window passed here shares the single settings property, so all bound windows read
      // and write one stored position.
      OwnedDialogPositionExtensions.BindToSettings(myLifetime, myPositionAndSize, window,
        IMainWindowWin32Ex.TryGetActiveWin32Window(myMainWindow));
    }
    
  }
}
