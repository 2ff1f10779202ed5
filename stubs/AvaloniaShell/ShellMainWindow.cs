// Stand-in for the maker's Avalonia shell: the main window with its menu, toolbar, announcements
// bar and docked content, the menus built from action groups, and the document tab strip.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Avalonia;
using Avalonia.Controls;
using Avalonia.Controls.Templates;
using Avalonia.Input;
using Avalonia.Layout;
using Avalonia.Media.Imaging;
using Avalonia.Styling;
using JetBrains.Application;
using JetBrains.Application.Catalogs;
using JetBrains.Application.Components;
using JetBrains.Application.Parts;
using JetBrains.Application.Shell;
using JetBrains.Application.Threading;
using JetBrains.Application.UI.ActionSystem.ActionBar;
using JetBrains.Application.UI.ActionSystem.ActionsRevised.Menu;
using JetBrains.Application.UI.Icons.Settings;
using JetBrains.Application.UI.Icons.Shell;
using JetBrains.Application.UI.Tabs;
using JetBrains.Application.UI.ToolWindowManagement;
using JetBrains.Common.Util.DataPipes;
using JetBrains.DataFlow;
using JetBrains.Lifetimes;
using JetBrains.Standalone.Shell.Avalonia.Controls.Announcements;
using JetBrains.Standalone.Shell.Avalonia.Layout;
using JetBrains.Standalone.Shell.Avalonia.Layout.Docking;
using JetBrains.Standalone.Shell.Avalonia.Layout.DocumentHosting;
using JetBrains.UI.Avalonia.Icons.SystemIcons;
using JetBrains.UI.Avalonia.OldResources;
using JetBrains.Util.Media.Imaging;

namespace JetBrains.UI.Avalonia.OldResources
{
  /// <summary>
  /// The styles, resources and data templates the shell's windows use.
  /// </summary>
  public interface IXamlResourceProvider
  {
    IResourceDictionary Resources { get; }
    Styles Styles { get; }
    DataTemplates DataTemplates { get; }
  }
}

namespace JetBrains.Standalone.Shell.Avalonia
{
  /// <summary>
  /// The shell's own resources: none beyond the application's.
  /// </summary>
  [ShellComponent(Instantiation.DemandAnyThreadSafe)]
  public class StandaloneXamlResourceProvider : IXamlResourceProvider
  {
    public IResourceDictionary Resources { get; } = new ResourceDictionary();
    public Styles Styles { get; } = new Styles();
    public DataTemplates DataTemplates { get; } = new DataTemplates();
  }
}

namespace JetBrains.Standalone.Shell.Avalonia.Controls.Announcements
{
  public interface IAnnouncementsBarVm
  {
    IDataNotifier<bool> IsVisible { get; }
  }
}

namespace JetBrains.UI.Avalonia.Icons.SystemIcons
{
  /// <summary>
  /// The icon of a file type, from the first provider that has one; an empty icon is none.
  /// </summary>
  public static class ShellFileIcons
  {
    public static Bitmap TryGetIcon(IEnumerable<ICustomShellFileIconProvider> providers, string extensionWithDot)
    {
      foreach (var provider in providers)
      {
        var data = provider.TryGetIconData(new ShellFileIconId(extensionWithDot));
        if (data != null && data.Length > 0) return new Bitmap(data);
      }
      return null;
    }
  }
}

namespace JetBrains.Standalone.Shell.Avalonia.Layout.Docking
{
  /// <summary>
  /// Gives the main window its content; a product wraps the docked content with its own.
  /// </summary>
  public abstract class DockLayoutContentManager
  {
    protected DockLayoutContentManager(Lifetime lifetime, IThreading threading)
    {
    }

    public object GetContent(object docked) => WrapContent(docked);

    protected abstract object WrapContent(object content);
  }
}

namespace JetBrains.Application.UI.Components
{
  public sealed class ActionMenu : IActionMenu
  {
    public ActionMenu(string text, IReadOnlyList<IActionMenu> items)
    {
      Text = text;
      Items = items;
    }

    public string Text { get; }
    public IReadOnlyList<IActionMenu> Items { get; }
  }

  /// <summary>
  /// Builds a menu from an action group: first the groups inserted first into it, then the action
  /// parameters of its constructor; groups whose zones are not active are left out.
  /// </summary>
  public static class ActionMenuBuilder
  {
    public static IActionMenu Build(PartCatalog catalog, string rootId)
    {
      var actions = catalog.Types.Where(t => typeof(IAction).IsAssignableFrom(t) && t.IsClass && catalog.IsActive(t, catalog.ActiveZones)).ToList();
      var root = actions.FirstOrDefault(t => t.Name == rootId);
      return root == null ? new ActionMenu(rootId, new List<IActionMenu>()) : Build(actions, root);
    }

    private static IActionMenu Build(List<Type> actions, Type group)
    {
      var inserted = actions.Where(t => t.GetInterfaces().Any(i => i.IsGenericType && i.GetGenericTypeDefinition() == typeof(IInsertFirst<>)
                                                                   && i.GetGenericArguments()[0] == group));
      var parameters = group.GetConstructors().SelectMany(c => c.GetParameters()).Select(p => p.ParameterType).Where(actions.Contains);
      var items = inserted.Concat(parameters).Select(t => Build(actions, t)).ToList();
      return new ActionMenu(group.GetCustomAttribute<ActionGroupAttribute>()?.Text, items);
    }
  }
}

namespace JetBrains.Standalone.Shell.Avalonia.Layout.ToolWindowSystem.Core
{
  internal static class ToolWindowSystemCoreNamespace
  {
  }
}

namespace JetBrains.Standalone.Shell.Avalonia.MainWindow
{
  using JetBrains.Application.UI.Commands;
  using JetBrains.Application.UI.Components;

  /// <summary>
  /// The main menu the application's trait names.
  /// </summary>
  [ShellComponent(Instantiation.DemandAnyThreadSafe)]
  public class SystemMenuComponent
  {
    public SystemMenuComponent(PartCatalog catalog, IStandaloneApplicationTrait trait)
    {
      MainMenu = new Property<IActionMenu>(nameof(MainMenu), ActionMenuBuilder.Build(catalog, trait.MainMenuActionID));
      MainToolbar = ActionMenuBuilder.Build(catalog, trait.MainToolbarActionID);
    }

    public IProperty<IActionMenu> MainMenu { get; }
    public IActionMenu MainToolbar { get; }
  }

  public sealed class ShellMainWindow : Window
  {
    public ShellMainWindow(ComponentContainer shell, string productName, ByteArrayIconGroup icon)
    {
      Title = productName;
      Width = 1000;
      Height = 700;
      if (icon.Data.Length > 0) Icon = new WindowIcon(new MemoryStream(icon.Data));
      foreach (var resources in shell.GetComponents<IXamlResourceProvider>())
      {
        Styles.AddRange(resources.Styles);
        DataTemplates.AddRange(resources.DataTemplates);
        foreach (var resource in resources.Resources) Resources[resource.Key] = resource.Value;
      }
      if (shell.GetComponents<IProperty<IconThemeFullSelection>>().Any(t => t.Value.Selection == IconThemeSelection.Dark))
        RequestedThemeVariant = ThemeVariant.Dark;

      var menus = shell.GetComponent<SystemMenuComponent>();
      var panel = new DockPanel();
      var menu = new Menu {ItemsSource = ToItems(menus.MainMenu.Value)};
      var toolbar = new StackPanel {Orientation = Orientation.Horizontal, Children = {new ItemsControl {ItemsSource = ToItems(menus.MainToolbar)}}};
      DockPanel.SetDock(menu, Dock.Top);
      DockPanel.SetDock(toolbar, Dock.Top);
      panel.Children.Add(menu);
      panel.Children.Add(toolbar);
      foreach (var announcements in shell.GetComponents<IAnnouncementsBarVm>())
      {
        var bar = new TextBlock {Text = "Announcements"};
        announcements.IsVisible.Subscribe(Lifetime.Eternal, visible => bar.IsVisible = visible);
        DockPanel.SetDock(bar, Dock.Top);
        panel.Children.Add(bar);
      }
      Resources[DocumentTabStrip.IconProvidersKey] = shell.GetComponents<ICustomShellFileIconProvider>().ToList();
      var docked = shell.GetComponents<IDockContentProvider>().FirstOrDefault()?.Content;
      var layout = shell.GetComponents<DockLayoutContentManager>().FirstOrDefault();
      panel.Children.Add(new ContentControl {Content = layout != null ? layout.GetContent(docked) : docked});
      Content = panel;

      // The shell's command that closes the active document window.
      var windows = shell.GetComponents<IActiveDocumentWindowProvider>().FirstOrDefault();
      KeyBindings.Add(new KeyBinding
      {
        Gesture = new KeyGesture(Key.W, KeyModifiers.Control),
        Command = new DelegateCommand(() => windows?.ActiveDocumentWindow.Value?.Close())
      });
    }

    /// <summary>
    /// A group with a text is a submenu; one without is inlined; an empty group shows nothing.
    /// </summary>
    private static List<MenuItem> ToItems(IActionMenu menu) =>
      menu.Items.SelectMany(item => item.Text == null
          ? ToItems(item)
          : item.Items.Count == 0 ? Enumerable.Empty<MenuItem>() : new[] {new MenuItem {Header = item.Text, ItemsSource = ToItems(item)}})
        .ToList();
  }

  /// <summary>
  /// A window that shows a message box's caption and text.
  /// </summary>
  public static class MessageWindow
  {
    public static void Show(string caption, string text)
    {
      var ok = new Button {Content = "OK", HorizontalAlignment = HorizontalAlignment.Right};
      var window = new Window
      {
        Title = caption, Width = 480, SizeToContent = SizeToContent.Height,
        Content = new StackPanel {Margin = new Thickness(12), Spacing = 12, Children = {new TextBlock {Text = text, TextWrapping = global::Avalonia.Media.TextWrapping.Wrap}, ok}}
      };
      ok.Click += (_, __) => window.Close();
      window.Show();
    }
  }
}
