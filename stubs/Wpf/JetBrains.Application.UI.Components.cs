// Stand-in for the maker's UI application: the services of the main thread and main window that
// dialogs and progress windows need.
using JetBrains.Application.BuildScript.Application;
using JetBrains.Application.BuildScript.Application.Zones;
using JetBrains.Application.Interop.NativeHook;
using JetBrains.Application.Parts;
using JetBrains.Application.StdApplicationUI;
using JetBrains.Application.Threading;
using JetBrains.Application.UI.Components.Theming;

namespace JetBrains.Application.UI.Components
{
  public interface IUIApplication
  {
    IThreading Threading { get; }
    IMainWindow MainWindow { get; }
    IWindowsHookManager WindowsHookManager { get; }
    IColorThemeManager Theming { get; }
    IWindowBranding WindowBranding { get; }
  }

  [ShellComponent(Instantiation.DemandAnyThreadSafe)]
  [ZoneMarker(typeof(IWpfUIEnvZone))]
  public sealed class WpfUIApplication : IUIApplication
  {
    public WpfUIApplication(JetThreading threading, IMainWindow mainWindow, IWindowsHookManager windowsHookManager, IWindowBranding windowBranding)
    {
      Threading = threading;
      MainWindow = mainWindow;
      WindowsHookManager = windowsHookManager;
      WindowBranding = windowBranding;
    }

    public IThreading Threading { get; }
    public IMainWindow MainWindow { get; }
    public IWindowsHookManager WindowsHookManager { get; }
    /// <summary>
    /// Theming is always null in this stub, whereas the real application supplies its theme
    /// manager.
    /// </summary>
    public IColorThemeManager Theming => null;
    public IWindowBranding WindowBranding { get; }
  }
}
