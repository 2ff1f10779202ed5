/*
 * Base for factories that create one IInternalLauncherUi for each session. CreateController
 * forwards to the derived class's CreateUiController. The threading and color theme services from
 * the constructor are kept for subclasses.
 */
using JetBrains.Annotations;
using JetBrains.Application;
using JetBrains.Application.Threading;
using JetBrains.Application.UI.Components.Theming;
using JetBrains.DataFlow;
using JetBrains.Lifetimes;

namespace JetBrains.Profiler.InternalLauncher
{
  /// <summary>
  /// Makes the controller of each session that the launcher starts; the toggles are shared by all.
  /// </summary>
  public abstract class InternalLauncherUiFactoryBase
  {
    protected InternalLauncherUiFactoryBase(Lifetime lifetime, [NotNull] IThreading threading,
      [NotNull] IColorThemeManager colorThemeManager, [NotNull] ApplicationShutdownRequests shutdownRequests)
    {
      Threading = threading;
      ColorThemeManager = colorThemeManager;
    }

    [NotNull] protected IThreading Threading { get; }
    [NotNull] protected IColorThemeManager ColorThemeManager { get; }
    /// <summary>
    /// The constructor does not set these two toggles; derived classes assign them through the
    /// protected setters, and all controllers share them.
    /// </summary>
    [NotNull] protected IProperty<bool> ControllerAlwaysOnTop { get; set; }
    [NotNull] protected IProperty<bool> DiagramPartKeptOpen { get; set; }

    public IInternalLauncherUi CreateController([NotNull] InternalLauncherControllerParams parameters) => CreateUiController(parameters);

    protected abstract IInternalLauncherUi CreateUiController(InternalLauncherControllerParams parameters);
  }
}
