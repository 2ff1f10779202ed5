/*
 * Build steps that each yield at most one standalone launcher host artifact for the current
 * subplatform: a main shell host and a timeline viewer host. Each step loads its icons plus a
 * normal and a high-DPI splash from the product home directory. It then hands them to one of two
 * CreateHostArtifact overloads. The overload, chosen by argument count, decides the environment
 * zone, product names, start-menu link and file associations. The three-argument overload is also
 * called from the single-exe packaging step.
 */
using System.Collections.Generic;
using JetBrains.Application.BuildScript;
using JetBrains.Application.BuildScript.Compile;
using JetBrains.Application.BuildScript.Install;
using JetBrains.Application.BuildScript.Install.Launcher;
using JetBrains.Application.BuildScript.Solution;
using JetBrains.Build;
using JetBrains.Build.Serialization;
using JetBrains.DotTrace.DataStructures.BuildScript;
using JetBrains.dotTrace.Home.Shell.BuildScript;
using JetBrains.Standalone.Shell.BuildScript.Compile;
using JetBrains.TimelineViewer.Avalonia.BuildScript;
using JetBrains.Util;
using JetBrains.Util.Media.Imaging;

namespace JetBrains.DotTrace.Standalone.Windows.BuildScript
{
  public static class DotTraceHostInstallers
  {
    /// <summary>
    /// Type names of the environment zones the hosts start in: HomeEnvZone is used by the
    /// three-argument overload and ViewerEnvZone by the four-argument one.
    /// </summary>
    private static AssemblyQualifiedTypeName HomeEnvZone = AssemblyQualifiedTypeName.Create<IDotTraceAvaloniaShellEnvironmentZone>();
    private static AssemblyQualifiedTypeName ViewerEnvZone = AssemblyQualifiedTypeName.Create<IAvaloniaTimelineEnvironmentZone>();

    [BuildStep]
    public static IEnumerable<StandaloneLauncherHostInPackageArtifact> DotTraceAvaloniaShellLauncher(AllAssembliesOnSources allassSrc, AllAssembliesOnEverything allass)
    {
      // Only a subplatform built from sources has the product home directory the clipart is read
      // from. Otherwise, including when the lookup gives null and the pattern match fails, the
      // step yields nothing.
      if (!(CurrentSubplatformLocator.GetSubplatform(allass) is SubplatformOnSources subplat))
        yield break;

      ByteArrayIconGroup icon = DotTraceClipartHelpers.GetIcon(subplat, allassSrc.ProductHomeDir, "DotTrace.ico");
      // The EAP flag is passed through to the splash lookup. The normal and high-DPI splashes are
      // then paired into one image set for the host.
      var splash = DotTraceClipartHelpers.GetSplash(subplat, allassSrc.ProductHomeDir, GlobalDefines.IsEap, "dotTraceAbout.png");
      var splashHighDpi = DotTraceClipartHelpers.GetSplash(subplat, allassSrc.ProductHomeDir, GlobalDefines.IsEap, "dotTraceAboutHighDpi.png");
      yield return CreateHostArtifact(icon, RasterDeviceImages.FromTwoStreams(splash, splashHighDpi), subplat.Name);
    }

    [BuildStep]
    public static IEnumerable<StandaloneLauncherHostInPackageArtifact> TimelineLauncher(AllAssembliesOnSources allassSrc, AllAssembliesOnEverything allass)
    {
      if (!(CurrentSubplatformLocator.GetSubplatform(allass) is SubplatformOnSources subplat))
        yield break;

      ByteArrayIconGroup icon = DotTraceClipartHelpers.GetIcon(subplat, allassSrc.ProductHomeDir, "TimelineView.ico");
      var splash = DotTraceClipartHelpers.GetSplash(subplat, allassSrc.ProductHomeDir, GlobalDefines.IsEap, "TimelineViewerAbout.png");
      var splashHighDpi = DotTraceClipartHelpers.GetSplash(subplat, allassSrc.ProductHomeDir, GlobalDefines.IsEap, "TimelineViewerAboutHighDpi.png");
      // Passing this extra document icon selects the four-argument overload, which builds the
      // viewer host rather than the main shell.
      ByteArrayIconGroup icondoc = DotTraceClipartHelpers.GetIcon(subplat, allassSrc.ProductHomeDir, "TimelineDocumentIcon.ico");
      yield return CreateHostArtifact(icon, RasterDeviceImages.FromTwoStreams(splash, splashHighDpi), icondoc, subplat.Name);
    }

    public static StandaloneLauncherHostInPackageArtifact CreateHostArtifact(ByteArrayIconGroup iconApp, RasterDeviceImages splash, ByteArrayIconGroup iconDocument, SubplatformName currentSubplatform)
    {
      // Viewer host: no start-menu link, the document icon added as an extra icon, and private
      // file-type registration for both the .dtt and .dtp snapshot extensions.
      return new(currentSubplatform, ViewerEnvZone, LauncherSubsystem.ConsoleLess,
          new ProductNameAndVersionArtifact("JetBrains", "JetBrains s.r.o.", "dotTraceViewer", "dotTrace Viewer", GlobalDefines.SemanticVersion),
          new WindowBrandingArtifact("dotTraceViewer", iconApp, "JetBrains"), StandaloneLauncherCompileTimeConstants.MainMethod)
        .WithStartMenuLink(false)
        .WithSplash(splash)
        .WithMarketingVersionString(GlobalDefines.FullMarketingVersionString)
        .WithExtraIcons(iconDocument)
        .WithFileAssociations(FileAssociationEntry.RegisterPrivateType(".dtt", "dotTrace Profiling Snapshot"),
          FileAssociationEntry.RegisterPrivateType(".dtp", "dotTrace Profiling Snapshot"));
    }

    public static StandaloneLauncherHostInPackageArtifact CreateHostArtifact(ByteArrayIconGroup iconApp, RasterDeviceImages splash, SubplatformName currentSubplatform)
    {
      // Main shell host: gets a start-menu link and has no extra icons or file associations.
      return new(currentSubplatform, HomeEnvZone, LauncherSubsystem.ConsoleLess,
          new ProductNameAndVersionArtifact("JetBrains", "JetBrains s.r.o.", "dotTrace", "dotTrace", GlobalDefines.SemanticVersion),
          new WindowBrandingArtifact("dotTrace", iconApp, "JetBrains"), StandaloneLauncherCompileTimeConstants.MainMethod)
        .WithStartMenuLink(true)
        .WithSplash(splash)
        .WithMarketingVersionString(GlobalDefines.FullMarketingVersionString);
    }
  }
}
