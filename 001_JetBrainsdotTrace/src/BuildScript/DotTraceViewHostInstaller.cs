/*
 * Build steps that package the standalone viewer host. One yields a launcher host artifact built
 * from clipart icons and splash images; the other copies the product icon file into the
 * subplatform's package. Both first look up the viewer subplatform by name among all source
 * assemblies and yield nothing when it is absent, so a build without that subplatform gets no
 * artifacts from here. CreateHostArtifact takes ready-made images and only assembles the artifact,
 * so it holds no lookup logic of its own.
 */
using System.Collections.Generic;
using System.Linq;
using JetBrains.Application.BuildScript;
using JetBrains.Application.BuildScript.Application.Zones;
using JetBrains.Application.BuildScript.Compile;
using JetBrains.Application.BuildScript.Install.Launcher;
using JetBrains.dotTrace.resources;
using JetBrains.dotTrace.Starter;
using JetBrains.Build;
using JetBrains.DotTrace.DataStructures.BuildScript;
using JetBrains.Standalone.TabWell.BuildScript.Compile;
using JetBrains.Util;
using JetBrains.Util.Media.Imaging;
using JetBrains.Util.Storage;
using JetBrains.Application.BuildScript.Solution;

namespace JetBrains.dotTrace.BuildScript
{
  public static class DotTraceViewHostInstaller
  {
    [BuildStep]
    public static IEnumerable<StandaloneLauncherHostInPackageArtifact> DotTraceShellLauncher(AllAssembliesOnSources allAssemblies)
    {
      // SingleOrDefault gives null when no subplatform matches and throws if more than one has
      // this name.
      var subplatform = allAssemblies.Subplatforms.SingleOrDefault(s => s.Name == DotTraceViewSubplatform.Name);
      if (subplatform == null)
        yield break;

      // Images are read from clipart relative to the subplatform and the product home directory;
      // the splash lookups also take GlobalDefines.IsEap.
      var icon = DotTraceClipartHelpers.GetIcon(subplatform, allAssemblies.ProductHomeDir, "DotTraceView.ico");
      var splash = DotTraceClipartHelpers.GetSplash(subplatform, allAssemblies.ProductHomeDir, GlobalDefines.IsEap, "dotTraceViewerAbout.png");
      var splashHighDpi = DotTraceClipartHelpers.GetSplash(subplatform, allAssemblies.ProductHomeDir, GlobalDefines.IsEap, "dotTraceViewerAboutHighDpi.png");
      var documentIcon = DotTraceClipartHelpers.GetIcon(subplatform, allAssemblies.ProductHomeDir, "TimelineDocumentIcon.ico");

      // The normal and high-DPI splash images are paired into one RasterDeviceImages, and the
      // document icon is passed separately as an extra icon.
      yield return CreateHostArtifact(icon, RasterDeviceImages.FromTwoStreams(splash, splashHighDpi), documentIcon);
    }

    public static StandaloneLauncherHostInPackageArtifact CreateHostArtifact(ByteArrayIconGroup iconApp, RasterDeviceImages splash, ByteArrayIconGroup iconDocument)
    {
      // Uses the viewer subplatform name, the dotTrace environment zone, no launcher subsystem and
      // the tab-well main method as entry point. It then turns off the Start menu link and sets
      // the splash, the marketing version string and the extra document icon.
      return new StandaloneLauncherHostInPackageArtifact(DotTraceViewSubplatform.Name,
                                              ZonePart.FromType<IDotTraceEnvironmentZone>(), LauncherSubsystem.None, 
                                              new ProductNameAndVersionArtifact("JetBrains", "JetBrains s.r.o.", "dotTraceView", "dotTrace Performance Viewer (Legacy)", GlobalDefines.SemanticVersion), 
                                              iconApp, 
                                              LauncherTabWellCompileTimeConstants.MainMethod)
                             .WithStartMenuLink(false)
                             .WithSplash(splash)
                             .WithMarketingVersionString(GlobalDefines.FullMarketingVersionString)
                             .WithExtraIcons(iconDocument);
    }

    [BuildStep]
    public static IEnumerable<SubplatformFileForPackagingFast> InjectProductIcon(AllAssembliesOnSources allAssemblies)
    {
      var subplatform = allAssemblies.Subplatforms.SingleOrDefault(s => s.Name == DotTraceViewSubplatform.Name);
      if (subplatform == null)
        yield break;

      // The clipart DotTrace.ico is read from disk and placed inside the package at
      // GlobalDefines.StandaloneHostIconFile, with no special file role.
      var iconFilePath = DotTraceClipartHelpers.GetClipartFilePath(subplatform, allAssemblies.ProductHomeDir, "DotTrace.ico");
      yield return new SubplatformFileForPackagingFast(subplatform.Name,
                                           ImmutableFileItem.CreateFromDisk(iconFilePath).WithRelativePath(GlobalDefines.StandaloneHostIconFile),
                                           PackageFileRole.None);
    }
  }
}
