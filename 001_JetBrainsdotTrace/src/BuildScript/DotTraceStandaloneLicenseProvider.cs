/*
 * Build step that declares third-party license information for the standalone viewer subplatform.
 * It yields a single record that ties one JetBrains package license entry to six executables: the
 * 32-bit, 64-bit and 64a builds of dotTraceView and of Timeline.
 */
using System.Collections.Generic;
using JetBrains.Application.BuildScript.Compile;
using JetBrains.UI.Interop.Consent.CredentialManagers.Native;
using JetBrains.Build;

using JetBrains.Util;
using JetBrains.Application.BuildScript.Solution;

namespace JetBrains.dotTrace.BuildScript
{
  public class DotTraceStandaloneLicenseProvider
  {
    [BuildStep]
    public static IEnumerable<SubplatformThirdPartyLicenseInfo> GetLicenses()
    {
      // The same name is used both as the owner of the record and inside the package license
      // entry, so both follow DotTraceViewSubplatform.Name.
      var subplatformName = DotTraceViewSubplatform.Name;
      // The license entry factory call closes after its second argument, so the six relative paths
      // are arguments of the SubplatformThirdPartyLicenseInfo constructor, not of the factory.
      yield return
        new SubplatformThirdPartyLicenseInfo(subplatformName,
                                             LibraryLicenseEntry.CreateJetBrainsPackageLicense(subplatformName,
                                                                                               LicensesApprovedByLegalTeam.
                                                                                                 HereIsProofThatItsApprovedByLegalTeam),
                                                                                                 RelativePath.Parse("dotTraceView32.exe"),
                                                                                                 RelativePath.Parse("dotTraceView64.exe"),
                                                                                                 RelativePath.Parse("dotTraceView64a.exe"),
                                                                                                 RelativePath.Parse("Timeline32.exe"),
                                                                                                 RelativePath.Parse("Timeline64.exe"),
                                                                                                 RelativePath.Parse("Timeline64a.exe"));
    }

  }

}
