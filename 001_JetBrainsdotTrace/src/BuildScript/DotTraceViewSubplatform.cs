/*
 * Holds the subplatform name that the viewer build steps use to find and tag their artifacts.
 */
using JetBrains.Util;
using JetBrains.Application.BuildScript.Solution;

namespace JetBrains.dotTrace.BuildScript
{
  public static class DotTraceViewSubplatform
  {
    public static SubplatformName Name = new SubplatformName((RelativePath)"Profilers\\dotTrace\\Standalone\\Wpf");
  }
}
