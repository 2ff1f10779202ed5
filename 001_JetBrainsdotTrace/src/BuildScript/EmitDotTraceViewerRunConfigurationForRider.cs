/*
 * Build step that writes a Rider run configuration for the offline viewer, dotTraceView64.exe,
 * when this class's subplatform is built from sources on Windows.
 */
using JetBrains.Application.BuildScript;
using JetBrains.Application.BuildScript.PreCompile;
using JetBrains.Application.BuildScript.Solution;
using JetBrains.DotTrace.DataStructures.BuildScript;
using JetBrains.Util;
using JetBrains.Build;

namespace JetBrains.dotTrace.BuildScript
{
  public class EmitDotTraceViewerRunConfigurationForRider
  {
    /// <summary>
    /// 1) dotTraceView - offline viewer
    /// </summary>
    [BuildStep]
    public static LocalPrepareWorkingCopy EmitDotTraceViewRunConfigForRider(AllAssembliesOnEverything allAssemblies, ProductHomeDirArtifact productHomeDirArtifact, ProfileNameArtifact profile)
    {
      // In every other case, such as a packaged subplatform or a non-Windows host, generation is
      // skipped. LocalPrepareWorkingCopy.Item is still returned, so the step gives the same result
      // either way.
      if (!(allAssemblies.FindSubplatformByClass<EmitDotTraceViewerRunConfigurationForRider>() is SubplatformOnSources) || !PlatformUtil.IsRunningUnderWindows)
        return LocalPrepareWorkingCopy.Item;

      // Passes the name dotTraceView, the file dotTraceView.xml and the executable to launch.
      EmitRunConfigurationHelper.GenerateRunConfiguration(productHomeDirArtifact, 
                                                          profile, "dotTraceView", "dotTraceView.xml", "dotTraceView64.exe");

      return LocalPrepareWorkingCopy.Item;
    }
  }
}
