// Stand-in for the maker's UI texts: the kept files name the namespace and use none of them.
namespace JetBrains.UI.Resources.Texts
{
  internal static class TextsNamespace
  {
  }
}
