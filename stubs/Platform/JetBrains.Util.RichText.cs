// Stand-in for the namespace of the maker's rich-text helpers, which the kept files name and call
// nothing of.
namespace JetBrains.Util.RichText
{
  internal static class RichTextNamespace
  {
  }
}
