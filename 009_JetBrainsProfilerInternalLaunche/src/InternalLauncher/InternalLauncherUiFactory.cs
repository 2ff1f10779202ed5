/*
 * Creates the WPF controller UI for the internal launcher. The constructor keeps the injected
 * services and binds the always-on-top and diagram-kept-open flags to live application-wide
 * settings. It stores them in the ControllerAlwaysOnTop and DiagramPartKeptOpen members inherited
 * from the base class. CreateUiController later converts the optional icon and passes these shared
 * flags, the threading and theme services, and the lazily resolved size saver into a new
 * WpfUiLauncher.
 */
using JetBrains.Annotations;
using JetBrains.Application;
using JetBrains.Application.Components;
using JetBrains.Application.Environment;
using JetBrains.Application.Parts;
using JetBrains.Application.Settings;
using JetBrains.Application.Threading;
using JetBrains.Application.UI.Components.Theming;
using JetBrains.Common.UI.WPF.UIInteractive;
using JetBrains.Lifetimes;
using JetBrains.UI.StdApplicationUI;
using JetBrains.UI.Wpf;

namespace JetBrains.Profiler.InternalLauncher.InternalLauncher
{
  [ShellComponent(Instantiation.ContainerAsyncPrimaryThread)]
  public class InternalLauncherUiFactory : InternalLauncherUiFactoryBase
  {
    /// <summary>
    /// The size saver component is resolved only when ControllerSizeSaver is first read, which
    /// happens in CreateUiController and not during construction.
    /// </summary>
    [NotNull] readonly ILazy<ControllerSizeSaver> myControllerSizeSaver;

    protected ControllerSizeSaver ControllerSizeSaver => myControllerSizeSaver.Value;
    protected IPlatformResourceDictionary PlatformResourceDictionary { get; }
    protected TopLevelControlFactory TopLevelControlFactory { get; }

    public InternalLauncherUiFactory(Lifetime lifetime, IThreading threading, ISettingsStore settings,
      IColorThemeManager colorThemeManager, TopLevelControlFactory topLevelControlFactory,
      [NotNull] IPlatformResourceDictionary platformResourceDictionary,
      ILazy<ControllerSizeSaver> controllerSizeSaver, ApplicationShutdownRequests shutdownRequests
    ) :
      base(lifetime, threading, colorThemeManager, shutdownRequests)
    {
      myControllerSizeSaver = controllerSizeSaver;
      PlatformResourceDictionary = platformResourceDictionary;
      TopLevelControlFactory = topLevelControlFactory;
      BindSettings(lifetime, settings);
    }

    private void BindSettings(Lifetime lifetime, ISettingsStore settings)
    {
      var boundSettingsStore = settings.BindToContextLive(lifetime, ContextRange.ApplicationWide);
      // Both flags are bound with the factory lifetime, so every launcher created afterwards
      // receives the same settings-backed property instances.
      ControllerAlwaysOnTop =
        boundSettingsStore.GetValueProperty(lifetime, (ControllerUiSettings s) => s.AlwaysOnTop, null);
      DiagramPartKeptOpen =
        boundSettingsStore.GetValueProperty(lifetime, (ControllerUiSettings s) => s.DiagramPartKeptOpen, null);
    }

    protected override IInternalLauncherUi CreateUiController(InternalLauncherControllerParams parameters)
    {
      // TypeDescriptor's ImageSource converter turns the icon value into an image. A null icon
      // skips conversion and passes null, which WpfUiLauncher accepts.
      var imageSource = parameters.Icon == null
        ? null
        : (System.Windows.Media.ImageSource) System.ComponentModel.TypeDescriptor
          .GetConverter(typeof(System.Windows.Media.ImageSource))
          .ConvertFrom(parameters.Icon);
      return new WpfUiLauncher(parameters, imageSource, Threading, ControllerAlwaysOnTop, DiagramPartKeptOpen,
        ControllerSizeSaver, ColorThemeManager, TopLevelControlFactory, PlatformResourceDictionary);
    }
  }
}
