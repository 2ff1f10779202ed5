/*
 * Resolves the subplatform that contains this locator class from the full assembly set, and
 * exposes its name for the other build steps.
 */
using JetBrains.Application.BuildScript.Solution;

namespace JetBrains.DotTrace.Standalone.Windows.BuildScript
{
  internal class CurrentSubplatformLocator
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
}
