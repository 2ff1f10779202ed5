// Stand-in for the namespace of the maker's UI resources, which the kept files name and call
// nothing of.
namespace JetBrains.Application.UI.Resources
{
  internal static class UIResourcesNamespace
  {
  }
}
