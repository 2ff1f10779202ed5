/*
 * Build step that writes a Rider run configuration for dotTrace64.exe through
 * EmitRunConfigurationHelper, but only when this class's subplatform is built from sources on
 * Windows.
 */
using JetBrains.Application.BuildScript;
using JetBrains.Application.BuildScript.PreCompile;
using JetBrains.Application.BuildScript.Solution;
using JetBrains.DotTrace.DataStructures.BuildScript;
using JetBrains.Build;
using JetBrains.Util;

namespace JetBrains.dotTrace.BuildScript
{
  public class EmitDotTraceHomeRunConfigurationForRider
  {
    [BuildStep]
    public static LocalPrepareWorkingCopy EmitDotTraceHomeRunConfigForRider(AllAssembliesOnEverything allAssemblies, ProductHomeDirArtifact productHomeDirArtifact, ProfileNameArtifact profile)
    {
      // If the subplatform is not a SubplatformOnSources or the host is not Windows, nothing is
      // generated, yet the same marker item is still returned.
      if (!(allAssemblies.FindSubplatformByClass<EmitDotTraceHomeRunConfigurationForRider>() is SubplatformOnSources) || !PlatformUtil.IsRunningUnderWindows)
        return LocalPrepareWorkingCopy.Item;

      // The arguments are the configuration name, its XML file name and the executable it starts.
      EmitRunConfigurationHelper.GenerateRunConfiguration(productHomeDirArtifact,
                                                          profile, "dotTrace", "dotTrace.xml", "dotTrace64.exe");

      return LocalPrepareWorkingCopy.Item;
    }
  }
}
