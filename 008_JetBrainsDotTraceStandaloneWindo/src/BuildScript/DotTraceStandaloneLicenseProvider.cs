/*
 * Declares third-party license info for the current subplatform as a single build-step result. It
 * attaches the package license entry to six launcher executable paths, three for each host.
 */
using System.Collections.Generic;
using JetBrains.Application.BuildScript.Compile;
using JetBrains.Application.BuildScript.Solution;
using JetBrains.Build;
using JetBrains.Util;

namespace JetBrains.DotTrace.Standalone.Windows.BuildScript
{
  public class DotTraceStandaloneLicenseProvider
  {
    [BuildStep]
    public static IEnumerable<SubplatformThirdPartyLicenseInfo> GetLicenses(AllAssembliesOnEverything allass)
    {
      // The same subplatform name keys both the info record and the license entry created from it.
      var current = CurrentSubplatformLocator.GetSubplatformName(allass);
      yield return new(
        current,
        LibraryLicenseEntry.CreateJetBrainsPackageLicense(current, LicensesApprovedByLegalTeam.SECTION_LICENSE), 
        RelativePath.Parse("dotTrace32.exe"), RelativePath.Parse("dotTrace64.exe"), RelativePath.Parse("dotTrace64a.exe"), RelativePath.Parse("TimelineViewer.Avalonia32.exe"), RelativePath.Parse("TimelineViewer.Avalonia64.exe"), RelativePath.Parse("TimelineViewer.Avalonia64a.exe"));
    }
  }
}
