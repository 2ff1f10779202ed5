// Stand-in for the maker's habitat detector: the kinds of processor and system a program runs on.
namespace JetBrains.HabitatDetector
{
  public enum JetArchitecture
  {
  }

  public enum JetPlatform
  {
  }
}
