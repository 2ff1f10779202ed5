using System.Linq;
using JetBrains.Application;
using JetBrains.Application.Catalogs;
using JetBrains.Common.Util.Shell;
using JetBrains.Common.Util.Shell.Viewers;
using JetBrains.DotTrace.Sessions;
using JetBrains.DotTrace.Sessions.ShellComponents.InrenalLauncher;
using JetBrains.DotTraceLauncher.Descriptors;
using JetBrains.DotTraceLauncher.ShellComponents;
using JetBrains.Profiler.InternalLauncher;
using Xunit;

namespace Tests.Launcher
{
  public class LauncherZonesTests
  {
    private static readonly PartCatalog ourCatalog =
      new PartCatalog(typeof(Program).Assembly.GetTypes().Concat(typeof(DotTraceSessionLauncher).Assembly.GetTypes()));

    [Fact]
    public void TheLauncherZoneActivatesTheSessionComponents()
    {
      var active = ourCatalog.GetActiveZones(typeof(IDotTraceLauncherEnvironmentZone));

      Assert.Contains(typeof(IInternalLauncherZone), active);
      Assert.Contains(typeof(IViewerOpenerZone), active);
      var components = ourCatalog.GetComponents<ShellComponentAttribute>(active).ToList();
      Assert.Contains(typeof(RunApplication), components);
      Assert.Contains(typeof(ConsoleProfilingErrorsHandler), components);
      Assert.Contains(typeof(DotTraceSessionLauncher), components);
      Assert.Contains(typeof(ProfilingSessionsCollection), components);
      Assert.Contains(typeof(OpenSnapshotUtil), components);
    }

    [Fact]
    public void AnotherEnvironmentZoneLeavesTheLauncherOut()
    {
      var active = ourCatalog.GetActiveZones(typeof(IDotCommonSharedZone));

      Assert.DoesNotContain(typeof(IInternalLauncherZone), active);
      var components = ourCatalog.GetComponents<ShellComponentAttribute>(active).ToList();
      Assert.DoesNotContain(typeof(RunApplication), components);
      Assert.DoesNotContain(typeof(DotTraceSessionLauncher), components);
      Assert.DoesNotContain(typeof(OpenSnapshotUtil), components);
    }
  }
}
