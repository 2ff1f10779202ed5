/*
 * Supplies the UI components used by snapshot management. Build creates one WpfHostUI from the
 * threading service, the branding's product display name and the optional main window. It passes
 * that single instance as both arguments of UIComponents.
 */
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using JetBrains.Application;
using JetBrains.Application.BuildScript.Application;
using JetBrains.Application.Parts;
using JetBrains.Application.StdApplicationUI;
using JetBrains.Application.Threading;
using JetBrains.DotTrace.Sessions.ShellComponents;
using JetBrains.Profiler.Launcher;
using JetBrains.Profiler.Profile;

namespace JetBrains.Profiler.InternalLauncher.SnapshotManagement {
  [ShellComponent(Instantiation.DemandAnyThreadUnsafe)]
  public class UIComponentsBuilder : UIComponentsBuilderBase {
    [NotNull] readonly IThreading myThreading;
    [NotNull] readonly IWindowBranding myWindowBranding;
    [CanBeNull] readonly IMainWindow myMainWindow;

    public UIComponentsBuilder(
      [NotNull] IThreading threading,
      [NotNull] IWindowBranding windowBranding,
      [Optional, CanBeNull] IMainWindow mainWindow
    ) {
      myThreading = threading;
      myWindowBranding = windowBranding;
      myMainWindow = mainWindow;
    }

    public override UIComponents Build() {
      // Each Build call creates a fresh WpfHostUI, so the parent handle kept by one instance is
      // not shared with instances from other builds.
      var wpfHostUI = new WpfHostUI(myThreading, myWindowBranding.ProductDisplayName, myMainWindow);
      return new UIComponents(wpfHostUI, wpfHostUI);
    }
  }
}
