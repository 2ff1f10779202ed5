/*
 * Opens content in docking-manager document windows and tracks which document window is active.
 * ShowContent gives each window a lifetime nested in the caller's, keeps its title and file name
 * bound, builds its content through the control factory and makes it active. Closing the frame
 * ends that lifetime, which clears the active window if it is still this one. Separately, docking
 * activations of FramedDocumentWindow update the same property.
 */
using System;
using JetBrains.Application;
using JetBrains.Application.Components;
using JetBrains.Application.Parts;
using JetBrains.Application.Threading;
using JetBrains.Application.UI.WindowManagement;
using JetBrains.Common.UI.WPF.UIInteractive;
using JetBrains.Annotations;
using JetBrains.DataFlow;
using JetBrains.Lifetimes;
using JetBrains.Standalone.TabWell.StdApplicationUI.Docking;
using JetBrains.UI.DataContext;
using JetBrains.Util.Logging;

namespace JetBrains.Common.UI.Shell.Standalone.TabWell
{
  [ShellComponent(Instantiation.ContainerAsyncPrimaryThread)]
  public class DocumentWindowManager
  {
    readonly IDockingManager myDockingManager;
    readonly ILazy<TopLevelControlFactory> myControlFactory;
    readonly IThreading myThreading;
    readonly Property<IFramedWindow> myActiveWindow;

    public DocumentWindowManager(
      [NotNull] Lifetime lifetime,
      [NotNull] IDockingManager dockingManager,
      [NotNull] ILazy<TopLevelControlFactory> controlFactory,
      [NotNull] IThreading threading)
    {
      myDockingManager = dockingManager ?? throw new ArgumentNullException(nameof(dockingManager));
      myControlFactory = controlFactory ?? throw new ArgumentNullException(nameof(controlFactory));
      myThreading = threading ?? throw new ArgumentNullException(nameof(threading));
      myActiveWindow = new Property<IFramedWindow>(lifetime, "ActiveDocumentWindow");

      // Only activations of a FramedDocumentWindow set the property; a change with no new value or
      // to another kind of window keeps the last document window.
      myDockingManager.ActiveWindow.Change.Advise(lifetime, args =>
      {
        if (!args.HasNew)
          return;
        if (args.New is FramedDocumentWindow documentWindow)
          myActiveWindow.SetValue(documentWindow);
      });
    }

    public IProperty<IFramedWindow> ActiveWindow => myActiveWindow;

    public void ShowContent(Lifetime lifetime, Func<Lifetime, IFramedWindow, object> getContent,
      IProperty<string> title, IProperty<string> fileName)
    {
      // Callers must already hold the threading reentrancy guard.
      myThreading.ReentrancyGuard.AssertGuarded();
      // Exceptions from building the window or its content go to Logger.Catch instead of the
      // caller.
      Logger.Catch(() =>
      {
        var lifetimeDef = Lifetime.Define(lifetime);
        var windowLifetime = lifetimeDef.Lifetime;
        var wnd = myDockingManager.CreateDocumentWindow(windowLifetime, title.Value, fileName.Value);
        // Title and file name follow their sources for the window's lifetime, so a closed window
        // is no longer updated or held.
        title.Change.Advise_HasNew(windowLifetime, v => wnd.Title = v.New);
        fileName.Change.Advise_HasNew(windowLifetime, v => wnd.FileName = v.New);
        // Closing the frame terminates the nested lifetime, ending these bindings, the content and
        // the clean-up action below.
        wnd.Frame.Closed.Advise(windowLifetime, _ => lifetimeDef.Terminate());

        var context = getContent(windowLifetime, wnd);

        wnd.Content = myControlFactory.Value.CreateControl(windowLifetime, context).AsFrameworkElement();
        myActiveWindow.SetValue(wnd);

        // The value is cleared only if it is still this window, so closing a background window
        // keeps another active one.
        windowLifetime.AddAction(() =>
        {
          if (myActiveWindow.Value == wnd)
            myActiveWindow.SetValue(null);
        });
      });
    }
  }
}
