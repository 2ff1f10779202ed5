/*
 * Gives the viewer its product name, icon and about-box image on top of the dotTrace base product
 * info. The icon and image are built from embedded clipart on each read, because the properties
 * are expression-bodied.
 */
using JetBrains.Application.BuildScript;
using JetBrains.Application.BuildScript.Application;
using JetBrains.Application.Components;
using JetBrains.Application.Environment;
using JetBrains.DotTrace.DataStructures;
using JetBrains.TimelineViewer.Avalonia;
using JetBrains.Util;
using JetBrains.Util.Media.Imaging;

namespace JetBrains.TimelineViewer.Avalonia.Environment
{
  [EnvironmentComponent]
  internal class TimelineProductInfo : DotTraceBaseProductInfo
  {
    public TimelineProductInfo(ILazy<HostInfo> hostInfo, ILazy<ApplicationPackages> apppkgs, ILogger logger)
      : base(hostInfo, apppkgs, logger)
    {
    }

    public override string ProductPresentableName => "dotTrace Viewer";
    public override ByteArrayIconGroup ProductIcon => ByteArrayIconGroup.ReadFromStream(TimelineClipart.ProductIcon);

    /// <summary>
    /// The EAP flag chooses between two splash pairs; each pair supplies a normal and a high-DPI
    /// image.
    /// </summary>
    public override RasterDeviceImages ProductAboutBoxImage =>
      GlobalDefines.IsEap 
        ? RasterDeviceImages.FromTwoResx(TimelineClipart.EapProductPngSplash, TimelineClipart.EapProductPngSplashHighDpi)
        : RasterDeviceImages.FromTwoResx(TimelineClipart.RtmProductPngSplash, TimelineClipart.RtmProductPngSplashHighDpi);
  }
}
