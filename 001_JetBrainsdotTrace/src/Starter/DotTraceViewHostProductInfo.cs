/*
 * Supplies the viewer's product identity: its display name, application icon and about-box image.
 * The icon and image are read from embedded DotTraceClipart resources, and everything else is
 * inherited from DotTraceBaseProductInfo.
 */
using JetBrains.Annotations;
using JetBrains.Application.BuildScript;
using JetBrains.Application.BuildScript.Application;
using JetBrains.Application.Components;
using JetBrains.Application.Environment;
using JetBrains.dotTrace.resources;
using JetBrains.DotTrace.DataStructures;
using JetBrains.Util;
using JetBrains.Util.Media.Imaging;

namespace JetBrains.dotTrace.Starter
{
  [EnvironmentComponent]
  public class DotTraceViewHostProductInfo : DotTraceBaseProductInfo
  {
    public DotTraceViewHostProductInfo([NotNull] ILazy<HostInfo> hostInfo, [NotNull] ILazy<ApplicationPackages> apppkgs, [NotNull] ILogger logger)
      : base(hostInfo, apppkgs, logger)
    {
    }

    public override string ProductPresentableName
    {
      get { return "dotTrace Performance Viewer (Legacy)"; }
    }

    public override ByteArrayIconGroup ProductIcon
    {
      // Each read builds a new icon group from the resource stream; this getter keeps no copy.
      get { return ByteArrayIconGroup.ReadFromStream(DotTraceClipart.ProductIcon); }
    }

    public override RasterDeviceImages ProductAboutBoxImage
    {
      get
      {
        // EAP builds show the Eap about-box pair and others the Rtm pair. Each pair joins a normal
        // and a high-DPI image.
        return GlobalDefines.IsEap
          ? RasterDeviceImages.FromTwoResx(DotTraceClipart.EapProductAboutBox, DotTraceClipart.EapProductAboutBoxHighDpi)
          : RasterDeviceImages.FromTwoResx(DotTraceClipart.RtmProductAboutBox, DotTraceClipart.RtmProductAboutBoxHighDpi);
      }
    }
  }
}
