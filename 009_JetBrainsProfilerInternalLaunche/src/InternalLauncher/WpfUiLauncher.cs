/*
 * Builds the WPF controller window for a profiling session. The constructor keeps the icon, title,
 * size saver, control factory and resource dictionary. It hands threading, the shared on-top and
 * diagram flags, a new WpfInputService and the theme manager to the base class. The CreateWindow
 * override builds the window content for the session lifetime and view model, then restores the
 * saved height and binds position persistence. After that it applies title and icon and sets the
 * color theme.
 */
using System;
using System.Windows;
using System.Windows.Media;
using JetBrains.Annotations;
using JetBrains.Application.Threading;
using JetBrains.Application.UI.Components.Theming;
using JetBrains.Common.UI.WPF;
using JetBrains.Common.UI.WPF.Theming;
using JetBrains.Common.UI.WPF.UIInteractive;
using JetBrains.Common.Util.DataPipes;
using JetBrains.DataFlow;
using JetBrains.Lifetimes;
using JetBrains.Profiler.InternalLauncher.UI;
using JetBrains.Profiler.InternalLauncher.UI.Views;
using JetBrains.UI.DataContext;
using JetBrains.UI.Wpf;
using JetBrains.Util;

namespace JetBrains.Profiler.InternalLauncher.InternalLauncher
{
  public sealed class WpfUiLauncher : InternalLauncherUiBase
  {
    [CanBeNull]
    private readonly ImageSource myIcon;

    [NotNull]
    private readonly string myTitle;

    [NotNull]
    private readonly ControllerSizeSaver myPositionBinding;

    [NotNull] private readonly TopLevelControlFactory myTopLevelControlFactory;

    [NotNull] private readonly IPlatformResourceDictionary myPlatformResourceDictionary;

    public WpfUiLauncher([NotNull] InternalLauncherControllerParams parameters,
      [CanBeNull] ImageSource icon,
      [NotNull] IThreading threading,
      [NotNull] IProperty<bool> isAlwaysOnTop,
      [NotNull] IProperty<bool> diagramOpened,
      [NotNull] ControllerSizeSaver positionBinding,
      [NotNull] IColorThemeManager themeManager,
      [NotNull] TopLevelControlFactory topLevelControlFactory,
      [NotNull] IPlatformResourceDictionary platformResourceDictionary
      )
      : base(parameters, threading, isAlwaysOnTop, diagramOpened, new WpfInputService(), themeManager)
    {
      myIcon = icon;
      myTitle = parameters.Title;
      myPositionBinding = positionBinding;
      myPlatformResourceDictionary = platformResourceDictionary;

      // A null control factory makes construction throw ArgumentNullException.
      if (topLevelControlFactory == null) throw new ArgumentNullException(nameof(topLevelControlFactory));

      myTopLevelControlFactory = topLevelControlFactory;
    }

    protected override IControllerWindow CreateWindow(Lifetime profilingLifetime, ControllerVM cvm)
    {
      // The content control is created with the profiling lifetime, and the stored height from
      // settings is handed over as SavedHeightForOnload.
      var controller = new Controller(profilingLifetime, cvm)
      {
        DataContext = myTopLevelControlFactory.CreateControl(profilingLifetime, cvm).AsFrameworkElement(),
        Resources = myPlatformResourceDictionary.PlatformResources,
        SavedHeightForOnload = myPositionBinding.GetHeight()
      };
      // Links this window to the shared position-and-size setting through the size saver.
      myPositionBinding.BindToWindow(controller);
      // A null or empty title and a null icon leave the window's own title and icon in place.
      if (!StringUtil.IsNullOrEmpty(myTitle)) controller.Title = myTitle;
      if (myIcon != null) controller.Icon = myIcon;
      SetColorTheme(controller);
      return controller;
    }

    private void SetColorTheme(FrameworkElement element)
    {
      // Copies the theme manager's current theme value once at creation.
      element.SetValue(ThemingAttachedProperties.ColorThemeProperty, ColorThemeManager.CurrentTheme.Value);
      // The theme type is always set to Light, whatever the current theme is.
      element.SetValue(ThemingAttachedProperties.ColorThemeTypeProperty, ColorThemeType.Light);
    }
  }
}
