using JetBrains.Annotations;
using JetBrains.Application.BuildScript.Application;
using JetBrains.Application.Components;
using JetBrains.Application.Environment;
using JetBrains.Util;
using JetBrains.Util.Media.Imaging;

namespace JetBrains.DotTrace.DataStructures
{
  /// <summary>
  /// The name, icon and about-box image of a profiler application; its name brands its windows.
  /// </summary>
  public abstract class DotTraceBaseProductInfo : IWindowBranding
  {
    protected DotTraceBaseProductInfo([NotNull] ILazy<HostInfo> hostInfo, [NotNull] ILazy<ApplicationPackages> apppkgs,
      [NotNull] ILogger logger)
    {
    }

    public abstract string ProductPresentableName { get; }

    public abstract ByteArrayIconGroup ProductIcon { get; }

    public virtual RasterDeviceImages ProductAboutBoxImage => null;

    public string ProductDisplayName => ProductPresentableName;
  }
}
