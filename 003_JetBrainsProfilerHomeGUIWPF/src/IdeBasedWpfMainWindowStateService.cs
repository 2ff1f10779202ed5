/*
 * Supplies a main-window state that is always Restored: the constructor wraps that single value in
 * a data provider, and WindowState exposes it.
 */
using JetBrains.Common.Util.DataPipes;
using JetBrains.Profiler.Home.Presentation.Services;

namespace JetBrains.Profiler.Home.GUI.WPF
{
    public class IdeBasedWpfMainWindowStateService : IMainWindowStateService
    {
        public IdeBasedWpfMainWindowStateService()
        {
            WindowState = ConstructorEx.AsDataProvider(Presentation.Services.WindowState.Restored);
        }

        public IDataProvider<Presentation.Services.WindowState> WindowState { get; }
    }
}
