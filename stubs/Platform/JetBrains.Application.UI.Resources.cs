// Stand-in for the maker's UI resources: the kept files name the namespace and use none of them.
namespace JetBrains.Application.UI.Resources
{
  internal static class UIResourcesNamespace
  {
  }
}
