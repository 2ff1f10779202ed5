// Stand-in for the maker's attributes: the kept files name the namespace and use nothing of it.
namespace JetBrains.Attributes
{
  internal static class AttributesNamespace
  {
  }
}
