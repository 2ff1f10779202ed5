/*
 * Supplies XAML resources, styles and data templates in place of the standalone XAML resource
 * provider, which this class hides. All three properties read from one shared App instance.
 */
using System;
using JetBrains.Application;
using JetBrains.Application.Components;
using JetBrains.Application.Parts;
using JetBrains.Standalone.Shell.Avalonia;
using JetBrains.Timeline.Standalone.AvaloniaApp;
using JetBrains.UI.Avalonia.OldResources;

namespace JetBrains.TimelineViewer.Avalonia.Components
{
  [ShellComponent(Instantiation.DemandAnyThreadSafe)]
  public class AppLoader :
    IXamlResourceProvider,
    IHideImplementation<StandaloneXamlResourceProvider>
  {
    /// <summary>
    /// Lazy with its default thread-safe mode builds the App once, on the first read of any
    /// property.
    /// </summary>
    private readonly Lazy<App> myApp = new(() => new App());
    
    public global::Avalonia.Controls.IResourceDictionary Resources => myApp.Value.Resources;
    public global::Avalonia.Styling.Styles Styles => myApp.Value.Styles;
    public global::Avalonia.Controls.Templates.DataTemplates DataTemplates => myApp.Value.DataTemplates;
  }
}
