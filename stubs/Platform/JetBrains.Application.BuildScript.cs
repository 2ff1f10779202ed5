// Stand-in for the maker's build definitions that the code reads at run time.
namespace JetBrains.Application.BuildScript
{
  public static class GlobalDefines
  {
    /// <summary>
    /// This build is no early-access build.
    /// </summary>
    public const bool IsEap = false;
  }
}
