// Stand-in for the maker's WPF standalone launcher: it runs the component host on WPF's main loop
// with a main window that shows the main menu and toolbar the application's trait names.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Threading;
using JetBrains.Application;
using JetBrains.Application.BuildScript.Application;
using JetBrains.Application.Catalogs;
using JetBrains.Application.Components;
using JetBrains.Application.DataContext;
using JetBrains.Application.Environment;
using JetBrains.Application.Environment.HostParameters;
using JetBrains.Application.Hosting;
using JetBrains.Application.Shell;
using JetBrains.Application.StdApplicationUI;
using JetBrains.Application.Threading;
using JetBrains.Application.UI.Actions;
using JetBrains.Application.UI.ActionsRevised.Menu;
using JetBrains.Application.UI.ActionSystem.ActionsRevised.Menu;
using JetBrains.Application.UI.Controls;
using JetBrains.Application.UI.Controls.JetPopupMenu;
using JetBrains.Common.Util.DataPipes;
using JetBrains.Lifetimes;
using JetBrains.Application.Interop.NativeHook;
using Dispatcher = System.Windows.Threading.Dispatcher;
using IWin32Window = System.Windows.Forms.IWin32Window;

namespace JetBrains.Standalone.Shell.Wpf
{
  public static class StandaloneLauncher
  {
    /// <summary>
    /// Runs the host in the environment zone until the main window closes.
    /// </summary>
    public static int RunApplication<TEnvironmentZone>(string hostName)
    {
      var engine = new WpfEngine();
      return JetHost.New
        .OnEngine(engine)
        .OnPackagesInFlatFolderOfAssembly(Assembly.GetEntryAssembly())
        .Hosted(HostInfo.CreateForCurrentWave(hostName))
        .InEnvironmentZone<TEnvironmentZone>()
        .CustomAdd(new CustomComponentHostMixin(() => engine.MainWindow))
        .CustomAdd(new CustomComponentHostMixin(() => new WindowsHookManager(Lifetime.Eternal, JetBrains.Threading.JetDispatcher.CurrentDispatcher)))
        .CreateAndRun()
        .ErrorCode;
    }
  }

  public sealed class WpfEngine : IHostEngine
  {
    public ShellMainWindow MainWindow { get; private set; }

    public void Start(JetThreading threading)
    {
      var dispatcher = Dispatcher.CurrentDispatcher;
      threading.Dispatcher.Attach(Thread.CurrentThread, action => dispatcher.BeginInvoke(action));
      JetBrains.UI.Wpf.MessageBox.MessageBox.ShowPlatformMessagesOn(dispatcher);
      MainWindow = new ShellMainWindow();
    }

    public void Run(ComponentContainer shell, Lifetime shellLifetime)
    {
      var shutdown = shell.GetComponent<ApplicationShutdownRequests>();
      MainWindow.Build(shell);
      // Closing the window is a request like the Exit command: a close-up controller may keep it open.
      MainWindow.Closing += (_, args) => args.Cancel = shellLifetime.IsAlive && !shutdown.ShutdownRequested();
      var closed = false;
      MainWindow.Closed += (_, __) => closed = true;
      shellLifetime.OnTermination(() => MainWindow.Dispatcher.BeginInvoke(new Action(() =>
      {
        if (!closed) MainWindow.Close();
        Dispatcher.CurrentDispatcher.InvokeShutdown();
      })));
      MainWindow.Show();
      Dispatcher.Run();
    }
  }

  /// <summary>
  /// The layout of the main window's docked content, which follows the application's state.
  /// </summary>
  public interface ILayoutSettingsManager
  {
    IDataProvider<string> CurrentLayout { get; }
    WindowState DefaultWindowState { get; }
  }

  /// <summary>
  /// The classic shell's main window, its only one: the tab-well shell's is not created beside it.
  /// </summary>
  public sealed class ShellMainWindow : Window, IMainWindow, IWin32Window,
    IHideImplementation<JetBrains.Standalone.TabWell.StdApplicationUI.MainWindow.TabWellMainWindow>
  {
    public IntPtr Handle => new WindowInteropHelper(this).Handle;

    /// <summary>
    /// The main menu and toolbar: each action group of the trait's roots becomes a menu, each action
    /// an item that runs it in a context of the shell's data rules.
    /// </summary>
    public void Build(ComponentContainer shell)
    {
      Title = shell.GetComponent<IWindowBranding>().ProductDisplayName;
      var trait = shell.GetComponent<IStandaloneApplicationTrait>();
      var catalog = shell.GetComponent<PartCatalog>();
      // Groups are actions, and so is every class marked as one (its shortcut is bound too).
      var actions = catalog.Types.Where(t => (typeof(IAction).IsAssignableFrom(t) || t.GetCustomAttribute<ActionAttribute>() != null) && t.IsClass &&
        catalog.IsActive(t, catalog.ActiveZones)).ToList();
      var dataContexts = shell.GetComponent<DataContexts>();
      var menu = new Menu();
      var toolbar = new ToolBar();
      foreach (var item in Items(actions, trait.MainMenuActionID, dataContexts)) menu.Items.Add(item);
      foreach (var item in Items(actions, trait.MainToolbarActionID, dataContexts)) toolbar.Items.Add(item);
      var panel = new DockPanel();
      DockPanel.SetDock(menu, Dock.Top);
      DockPanel.SetDock(toolbar, Dock.Top);
      panel.Children.Add(menu);
      panel.Children.Add(toolbar);
      // An action's shortcut runs it from anywhere in the window, with or without a menu item.
      foreach (var type in actions)
        foreach (var shortcut in type.GetCustomAttribute<ActionAttribute>()?.IdeaShortcuts ?? new string[0])
          InputBindings.Add(new KeyBinding(new JetBrains.Application.UI.Commands.DelegateCommand(() => Run(type, dataContexts)),
            (KeyGesture) new KeyGestureConverter().ConvertFromInvariantString(shortcut.Replace("Control", "Ctrl"))));
      // The docked content: the document tabs.
      var content = new ContentControl {Content = shell.TryGetComponent<JetBrains.Standalone.TabWell.StdApplicationUI.Docking.DockingManager>()?.Tabs};
      panel.Children.Add(content);
      Content = panel;
      // Popup menus open at the pointer; an item that is not enabled shows greyed.
      JetPopupMenus.Presenter = popup => Dispatcher.BeginInvoke(new Action(() =>
      {
        var menu = new ContextMenu();
        foreach (var item in popup.Items)
        {
          var menuItem = new MenuItem {Header = item.Text, IsEnabled = item.Style == MenuItemStyle.Enabled, ToolTip = item.Tooltip};
          menuItem.Click += (_, __) => item.Clicked();
          menu.Items.Add(item.IsSeparator ? (object) new System.Windows.Controls.Separator() : menuItem);
        }
        menu.IsOpen = true;
      }));
      var layouts = shell.TryGetComponent<ILayoutSettingsManager>();
      if (layouts == null) return;
      WindowState = layouts.DefaultWindowState;
      layouts.CurrentLayout.Subscribe(shell.GetComponent<ApplicationShutdownRequests>().ShellLifetime,
        layout => Dispatcher.BeginInvoke(new Action(() => content.Tag = layout)));
    }

    private static IEnumerable<object> Items(List<Type> actions, string groupId, DataContexts dataContexts)
    {
      var group = actions.FirstOrDefault(t => t.Name == groupId);
      return group == null ? Enumerable.Empty<object>() : Children(actions, group).SelectMany(t => Item(actions, t, dataContexts));
    }

    private static IEnumerable<Type> Children(List<Type> actions, Type group)
    {
      bool InsertedInto(Type t, Type generic) =>
        t.GetInterfaces().Any(i => i.IsGenericType && i.GetGenericTypeDefinition() == generic && i.GetGenericArguments()[0] == group);
      var parameters = group.GetConstructors().SelectMany(c => c.GetParameters()).Select(p => p.ParameterType).ToList();
      // An action inserted before one of the group's items goes just before it (last when the group lacks it).
      foreach (var type in actions)
        foreach (var before in type.GetInterfaces().Where(i => i.IsGenericType && i.GetGenericTypeDefinition() == typeof(IInsertBefore<,>) && i.GetGenericArguments()[0] == group))
        {
          var index = parameters.IndexOf(before.GetGenericArguments()[1]);
          parameters.Insert(index < 0 ? parameters.Count : index, type);
        }
      return actions.Where(t => InsertedInto(t, typeof(IInsertFirst<>))).Concat(parameters)
        .Concat(actions.Where(t => InsertedInto(t, typeof(IInsertLast<>))));
    }

    /// <summary>
    /// A group with a text is a submenu, one without is inlined; a text's access key (&amp;) shows as WPF's (_).
    /// </summary>
    private static IEnumerable<object> Item(List<Type> actions, Type type, DataContexts dataContexts)
    {
      if (type == typeof(JetBrains.Application.UI.ActionSystem.ActionsRevised.Menu.Separator)) return new[] {new System.Windows.Controls.Separator()};
      var group = type.GetCustomAttribute<ActionGroupAttribute>();
      if (group != null)
      {
        var children = Children(actions, type).SelectMany(child => Item(actions, child, dataContexts));
        if (group.Text == null) return children;
        var submenu = new MenuItem {Header = Header(group.Text)};
        foreach (var child in children) submenu.Items.Add(child);
        return new[] {submenu};
      }
      var item = new MenuItem {Header = Header(type.GetCustomAttribute<ActionAttribute>()?.Text ?? type.Name)};
      item.Click += (_, __) => Run(type, dataContexts);
      return new[] {item};
    }

    private static string Header(string text) => text.Replace("_", "__").Replace("&", "_");

    /// <summary>
    /// Runs the action when its update allows it.
    /// </summary>
    private static void Run(Type type, DataContexts dataContexts)
    {
      if (type.GetConstructor(Type.EmptyTypes) == null) return;
      var context = dataContexts.CreateContext();
      var action = Activator.CreateInstance(type);
      if (action is IExecutableAction executable && executable.Update(context, new ActionPresentation(), () => false))
        executable.Execute(context, () => { });
      else if (action is ICheckableAction checkable && checkable.Update(context, new CheckedActionPresentation()))
        checkable.Execute(context);
    }
  }
}
