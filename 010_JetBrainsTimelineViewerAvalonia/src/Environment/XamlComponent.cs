/*
 * On Windows NT hosts only, starts setting up the timeline Avalonia XAML application as part of
 * environment startup, before the shell starts.
 */
using JetBrains.Application.BuildScript.Application.Zones;
using JetBrains.Application.Environment;
using JetBrains.Application.Threading;
using JetBrains.Lifetimes;
using JetBrains.Threading;
using JetBrains.UI.Avalonia.Xaml;

namespace JetBrains.TimelineViewer.Avalonia.Environment
{
  [ZoneMarker(typeof(IWindowsNtHostZone))]
  [EnvironmentComponent]
  public class XamlComponent : IEnvLifecycleRequiredForStartingShell
  {
    public XamlComponent(Lifetime lifetime, IThreading threading)
    {
      // The setup is asynchronous and tied to the lifetime; the constructor returns without
      // waiting for it.
      ApplicationXaml.Create().WithApplication<Timeline.Standalone.Avalonia.Xaml.Application>().SetupIntoCurrentAppAsync(lifetime, threading).NoAwait();
    }
  }
}
