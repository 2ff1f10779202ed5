/*
 * Starts the standalone viewer. On .NET Core it switches to Unix-like execution and registers
 * code-page encodings. The launcher may wait for a debugger or handle a maintenance run selected
 * by the arguments. Control then passes to the launcher's application run, whose result becomes
 * the process exit code. That run receives the environment zone, two splash image pairs, the
 * Windows and Mac icons, the display name and the Avalonia application.
 */
using System;
using JetBrains.Standalone.Shell.Avalonia.Application;
using JetBrains.TimelineViewer.Avalonia.BuildScript;
using JetBrains.Timeline.Standalone.Avalonia.Xaml;
using JetBrains.UI.Avalonia.Xaml;
using JetBrains.Util;
using JetBrains.Util.Media.Imaging;

namespace JetBrains.TimelineViewer.Avalonia
{
  public static class Program
  {
    [STAThread]
    public static int Main(string[] args)
    {
      if (PlatformUtil.IsRunningOnCore)
      {
        PlatformUtil.ShouldBeSimilarToUnixExecution = true;
      }
      // Comes before the maintenance check and the application run, so a debugger can attach
      // before either of them starts.
      StandaloneLauncher.WaitForDebugger(args);
      StandaloneLauncher.CheckMaintenanceRun(args, ByteArrayIconGroup.ReadFromStream(TimelineClipart.ProductIconMac));

      // Makes legacy code-page encodings available on .NET Core, where they are not registered by
      // default.
      if (PlatformUtil.IsRunningOnCore)
        System.Text.Encoding.RegisterProvider(System.Text.CodePagesEncodingProvider.Instance);

      // Each splash comes as a normal and a high-DPI image.
      return StandaloneLauncher.RunApplication<IAvaloniaTimelineEnvironmentZone>(
        "dotTraceViewer",
        RasterDeviceImages.FromTwoResx(TimelineClipart.EapProductPngSplash, TimelineClipart.EapProductPngSplashHighDpi)
        , RasterDeviceImages.FromTwoResx(TimelineClipart.RtmProductPngSplash, TimelineClipart.RtmProductPngSplashHighDpi)
        , ByteArrayIconGroup.ReadFromStream(TimelineClipart.ProductIcon)
        , ByteArrayIconGroup.ReadFromStream(TimelineClipart.ProductIconMac)
        , "dotTrace Viewer"
        , ApplicationXaml.Create()
          .WithApplication<Timeline.Standalone.Avalonia.Xaml.Application>()
      );
    }
  }
}
