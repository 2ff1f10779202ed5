// Stand-in for the maker's action texts: the kept files alias the class and use nothing of it.
namespace JetBrains.UI.Resources.Strings
{
  public static class Actions
  {
  }
}
