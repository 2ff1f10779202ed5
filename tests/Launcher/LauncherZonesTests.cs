using System.Linq;
using JetBrains.Application;
using JetBrains.Application.Catalogs;
using JetBrains.Common.Util.Shell;
using JetBrains.Common.Util.Shell.Viewers;
using JetBrains.DotTrace.Sessions.ShellComponents.InrenalLauncher;
using JetBrains.DotTraceLauncher.Descriptors;
using JetBrains.DotTraceLauncher.ShellComponents;
using Xunit;

namespace Tests.Launcher
{
  public class LauncherZonesTests
  {
    /// <summary>
    /// The launcher's zone markers and activator keep its components out of other programs, not the
    /// session components that the configuration tool's home screen asks for.
    /// </summary>
    [Fact]
    public void AnotherEnvironmentZoneLeavesTheLauncherOut()
    {
      var catalog = new PartCatalog(typeof(Program).Assembly.GetTypes().Concat(typeof(DotTraceSessionLauncher).Assembly.GetTypes()));

      var components = catalog.GetComponents<ShellComponentAttribute>(catalog.GetActiveZones(typeof(IDotCommonSharedZone))).ToList();

      Assert.DoesNotContain(typeof(RunApplication), components);
      Assert.DoesNotContain(typeof(DotTraceSessionLauncher), components);
      Assert.DoesNotContain(typeof(OpenSnapshotUtil), components);
      Assert.Contains(typeof(DotTraceProfilingSessionExtraInfoDataHolder), components);
    }
  }
}
