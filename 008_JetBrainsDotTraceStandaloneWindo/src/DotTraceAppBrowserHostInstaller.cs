/*
 * Wraps the main shell launcher host into a single-exe artifact for the current subplatform.
 * Unlike the per-host steps, it reads the icon and splashes from compiled resources rather than
 * the product home directory. It therefore returns an artifact without checking the subplatform
 * kind.
 */
using JetBrains.Application.BuildScript;
using JetBrains.Application.BuildScript.Install.Launcher;
using JetBrains.Application.BuildScript.Solution;
using JetBrains.Build;
using JetBrains.DotTrace.Standalone.Windows.BuildScript;
using JetBrains.dotTrace.Home.Shell.BuildScript;
using JetBrains.dotTrace.Home.Shell.resources;
using JetBrains.Util;
using JetBrains.Util.Media.Imaging;

namespace JetBrains.DotTrace.Standalone.Windows
{
  public static class DotTraceAppBrowserHostInstaller
  {
    [BuildStep]
    public static SingleExeStandaloneLauncherHostArtifact DotTraceSingleExePack(AllAssembliesOnEverything allass)
    {
      SubplatformName current = CurrentSubplatformLocator.GetSubplatformName(allass);
      // Release builds get the RTM splash pair and EAP builds the EAP pair, each as a normal plus
      // a high-DPI image.
      var splash = !GlobalDefines.IsEap
        ? RasterDeviceImages.FromTwoResx(ProtoClipart.RtmProductPngSplash, ProtoClipart.RtmProductPngSplashHighDpi)
        : RasterDeviceImages.FromTwoResx(ProtoClipart.EapProductPngSplash, ProtoClipart.EapProductPngSplashHighDpi);

      return new SingleExeStandaloneLauncherHostArtifact(DotTraceHostInstallers.CreateHostArtifact(ByteArrayIconGroup.ReadFromStream(ProtoClipart.ProductIcon), splash, current));
    }
  }
}
