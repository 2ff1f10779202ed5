using JetBrains.Annotations;
using JetBrains.Application.Threading;
using JetBrains.Application.UI.Components.Theming;
using JetBrains.DataFlow;
using JetBrains.Lifetimes;
using JetBrains.Profiler.InternalLauncher.UI;

namespace JetBrains.Profiler.InternalLauncher
{
  /// <summary>
  /// Makes and shows the controller window on the main thread when the session runs, queued so that
  /// the host's start has merged the shared templates; the window's lifetime ends on the main thread
  /// after the session's.
  /// </summary>
  public abstract class InternalLauncherUiBase : IInternalLauncherUi
  {
    [NotNull] private readonly InternalLauncherControllerParams myParameters;
    [NotNull] private readonly IThreading myThreading;
    [NotNull] private readonly IProperty<bool> myIsAlwaysOnTop;
    [NotNull] private readonly IProperty<bool> myDiagramOpened;
    [NotNull] private readonly IInputService myInputService;

    protected InternalLauncherUiBase([NotNull] InternalLauncherControllerParams parameters, [NotNull] IThreading threading,
      [NotNull] IProperty<bool> isAlwaysOnTop, [NotNull] IProperty<bool> diagramOpened, [NotNull] IInputService inputService,
      [NotNull] IColorThemeManager themeManager)
    {
      myParameters = parameters;
      myThreading = threading;
      myIsAlwaysOnTop = isAlwaysOnTop;
      myDiagramOpened = diagramOpened;
      myInputService = inputService;
      ColorThemeManager = themeManager;
    }

    [NotNull] protected IColorThemeManager ColorThemeManager { get; }

    protected abstract IControllerWindow CreateWindow(Lifetime profilingLifetime, ControllerVM cvm);

    public void Run(Lifetime profilingLifetime)
    {
      var window = Lifetime.Eternal.CreateNested();
      profilingLifetime.OnTermination(() => myThreading.Dispatcher.BeginInvoke("InternalLauncherUi.Close", window.Terminate));
      myThreading.Dispatcher.BeginInvoke("InternalLauncherUi.Run", () =>
        CreateWindow(window.Lifetime, new ControllerVM(window.Lifetime, myParameters, myIsAlwaysOnTop, myDiagramOpened, myInputService)).Show());
    }
  }
}
