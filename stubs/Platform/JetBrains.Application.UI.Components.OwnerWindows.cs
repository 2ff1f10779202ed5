// Stand-in for the maker's owner-window helpers: the kept files name the namespace and call none of them.
namespace JetBrains.Application.UI.Components.OwnerWindows
{
  internal static class OwnerWindowsNamespace
  {
  }
}
