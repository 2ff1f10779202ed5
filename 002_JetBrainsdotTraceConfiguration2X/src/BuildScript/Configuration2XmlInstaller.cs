/*
 * Build steps for the Configuration2Xml console tool: one yields its launcher host artifact and
 * the other its third-party license entry. Both find their subplatform through
 * CurrentSubplatformLocator, which looks up the subplatform that contains that class. The launcher
 * step produces nothing for a subplatform that was not built from sources.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using BeatyBit.Armature.Core;
using JetBrains.Annotations;
using JetBrains.Application;
using JetBrains.Application.BuildScript;
using JetBrains.Application.BuildScript.Application.Zones;
using JetBrains.Application.BuildScript.Compile;
using JetBrains.Application.BuildScript.Install.Launcher;
using JetBrains.Application.BuildScript.Solution;
using JetBrains.Application.Parts;
using JetBrains.Build;
using JetBrains.Common.ArmatureExtension;
using JetBrains.Common.UI.Shell;
using JetBrains.Common.Util.Shell;
using JetBrains.dotTrace.Configuration2Xml.Product.Components;
using JetBrains.DotTrace.DataStructures.BuildScript;
using JetBrains.Lifetimes;
using JetBrains.Profiler.Home.Presentation.Interface.Services;
using JetBrains.Profiler.Home.Presentation.Models;
using JetBrains.Profiler.Home.Presentation.Services;
using JetBrains.Profiler.Home.Presentation.ViewModels.Interfaces;
using JetBrains.Profiler.Launcher;
using JetBrains.Standalone.TabWell.BuildScript.Compile;
using JetBrains.Util;
using JetBrains.Util.Media.Imaging;

namespace JetBrains.dotTrace.Configuration2Xml.BuildScript {
    /// <summary>
    /// Used only as a marker type, whose home subplatform the lookups find.
    /// </summary>
    class CurrentSubplatformLocator
    {
        public static Subplatform GetSubplatform(AllAssembliesOnEverything allass)
        {
          return allass.FindSubplatformByClass<CurrentSubplatformLocator>();
        }

        public static SubplatformName GetSubplatformName(AllAssembliesOnEverything allass)
        {
          return GetSubplatform(allass).Name;
        }
    }

  public static class Configuration2XmlInstaller
  {
    /// <summary>
    /// This lazy iterator yields at most one artifact.
    /// </summary>
    [JetBrains.Build.BuildStepAttribute, JetBrains.Annotations.PublicAPI]
    public static IEnumerable<StandaloneLauncherHostInPackageArtifact> Configuration2XmlLauncher(ProductHomeDirArtifact productHomeDir, AllAssembliesOnEverything allass)
    {
      // A subplatform not built from sources yields no launcher at all.
      SubplatformOnSources subplatformOnSources = CurrentSubplatformLocator.GetSubplatform(allass) as SubplatformOnSources;
      if (subplatformOnSources == null)
      {
        yield break;
      }
      // The icon comes from Controller.ico, resolved against the subplatform and the product home
      // directory.
      ByteArrayIconGroup icon = DotTraceClipartHelpers.GetIcon(subplatformOnSources, productHomeDir.ProductHomeDir, "Controller.ico");
      yield return CreateHostArtifact(subplatformOnSources.Name, icon);
    }

    private static StandaloneLauncherHostInPackageArtifact CreateHostArtifact(SubplatformName subplatformName, ByteArrayIconGroup iconApp)
    {
      // Describes a console-application launcher for the Configuration2Xml environment zone. It
      // uses the tab well main method, adds no start menu link and carries the full marketing
      // version string.
      return new StandaloneLauncherHostInPackageArtifact(
        subplatformName,
        ZonePart.FromType<IConfiguration2XmlEnvironmentZone>(), 
        LauncherSubsystem.CSharpOrVisualBasicConsoleApplication, 
        new ProductNameAndVersionArtifact(
          "ExampleVendor",
          "ExampleVendor s.r.o.",
          "Configuration2Xml",
          "Configuration2Xml",
          GlobalDefines.SemanticVersion),
          iconApp,
          LauncherTabWellCompileTimeConstants.MainMethod).WithStartMenuLink(false).WithMarketingVersionString(GlobalDefines.FullMarketingVersionString);
    }
  }

  public class DotTraceLicenseProvider {
    [BuildStep, PublicAPI]
    public static IEnumerable<SubplatformThirdPartyLicenseInfo> GetLicenses(AllAssembliesOnEverything allass)
    {
      // A single entry covers the subplatform under the package license and names the three
      // launcher executables by relative path.
      var subplatformName = CurrentSubplatformLocator.GetSubplatformName(allass);
      yield return new SubplatformThirdPartyLicenseInfo(
        subplatformName,
        LibraryLicenseEntry.CreateJetBrainsPackageLicense(subplatformName, LicensesApprovedByLegalTeam.Version_14_Updated_30_Oct_2012),
        "Configuration2Xml32.exe".ToRelativePath(),
        "Configuration2Xml64.exe".ToRelativePath(),
        "Configuration2Xml64a.exe".ToRelativePath());
    }
  }
}
