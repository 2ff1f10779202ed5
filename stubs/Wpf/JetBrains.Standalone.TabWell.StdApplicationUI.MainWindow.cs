// Stand-in for the maker's standalone WPF shell: its main window, whose content a product fills, the
// resources its windows share, and the owner of the dialogs it shows.
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interop;
using JetBrains.Application;
using JetBrains.Application.BuildScript.Application;
using JetBrains.Application.BuildScript.Application.Zones;
using JetBrains.Application.StdApplicationUI;
using JetBrains.Application.Threading;
using JetBrains.Application.UI.Components.UIApplication;
using JetBrains.DataFlow;
using JetBrains.UI.Wpf;

namespace JetBrains.Standalone.TabWell.StdApplicationUI.MainWindow
{
  /// <summary>
  /// Loads only in a WPF-hosted UI.
  /// </summary>
  [ZoneMarker]
  public sealed class ZoneMarker : IRequire<IWpfUIEnvZone>
  {
  }

  public interface ITabWellMainWindow
  {
    /// <summary>
    /// The presenter of the window's content, once the window is built.
    /// </summary>
    IProperty<ContentPresenter> ContentPresenter { get; }
  }

  [ShellComponent]
  public sealed class PlatformResourceDictionary : IPlatformResourceDictionary
  {
    public ResourceDictionary PlatformResources { get; } = new ResourceDictionary();
  }

  /// <summary>
  /// A window titled with the product's name, holding the shared resources and those of each resource
  /// provider, and one content presenter.
  /// </summary>
  [ShellComponent]
  public sealed class TabWellMainWindow : ITabWellMainWindow, IMainWindow
  {
    public TabWellMainWindow(IWindowBranding branding, IPlatformResourceDictionary platformResources,
      IEnumerable<IResourceProvider> resourceProviders)
    {
      var presenter = new ContentPresenter();
      Window = new Window {Title = branding.ProductDisplayName, Content = presenter, Width = 800, Height = 600};
      Window.Resources.MergedDictionaries.Add(platformResources.PlatformResources);
      foreach (var provider in resourceProviders) Window.Resources.MergedDictionaries.Add(provider.Resources);
      ContentPresenter = new Property<ContentPresenter>("ContentPresenter", presenter);
    }

    public Window Window { get; }

    public IProperty<ContentPresenter> ContentPresenter { get; }
  }

  /// <summary>
  /// Dialogs are owned by the window active now, else by the main window.
  /// </summary>
  [ShellComponent]
  public sealed class ApplicationModalState : IApplicationModalState
  {
    public IntPtr GetDialogOwnerHandle(IThreading threading, IMainWindow mainWindow)
    {
      var owner = (mainWindow as TabWellMainWindow)?.Window;
      foreach (Window window in System.Windows.Application.Current?.Windows ?? new WindowCollection())
        if (window.IsActive) owner = window;
      return owner == null ? IntPtr.Zero : new WindowInteropHelper(owner).Handle;
    }
  }
}
