// Stand-in for the maker's WPF interop helpers; the kept files name the namespace and call none of them.
namespace JetBrains.UI.Wpf.Interop
{
  internal static class InteropHelpers
  {
  }
}
