/*
 * The window that InternalLauncherUiBase creates for a session; Show displays it and Topmost keeps
 * it above other windows.
 */
namespace JetBrains.Profiler.InternalLauncher
{
  public interface IControllerWindow
  {
    bool Topmost { get; set; }
    void Show();
  }
}
