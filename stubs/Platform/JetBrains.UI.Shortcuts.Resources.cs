// Stand-in for the maker's shortcut texts: the kept files alias the class and use nothing of it.
namespace JetBrains.UI.Shortcuts.Resources
{
  public static class Text
  {
  }
}
