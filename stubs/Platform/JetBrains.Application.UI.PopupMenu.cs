// Stand-in for the namespaces of the maker's popup menus and layout, which the kept files name and
// call nothing of.
namespace JetBrains.Application.UI.PopupMenu
{
  internal static class PopupMenuNamespace
  {
  }
}

namespace JetBrains.Application.UI.PopupMenu.Impl
{
  internal static class PopupMenuImplNamespace
  {
  }
}

namespace JetBrains.Application.UI.PopupLayout
{
  internal static class PopupLayoutNamespace
  {
  }
}

namespace JetBrains.Application.UI.Controls.GeneratedIcons
{
  internal static class GeneratedIconsNamespace
  {
  }
}
