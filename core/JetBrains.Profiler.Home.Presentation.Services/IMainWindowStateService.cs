/*
 * Lists the main window's three states and exposes the current one read-only.
 */
using JetBrains.Common.Util.DataPipes;

namespace JetBrains.Profiler.Home.Presentation.Services
{
  public enum WindowState
  {
    Restored,
    Minimized,
    Maximized
  }

  public interface IMainWindowStateService
  {
    IDataProvider<WindowState> WindowState { get; }
  }
}
