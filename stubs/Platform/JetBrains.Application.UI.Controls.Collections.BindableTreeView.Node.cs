// Stand-in for the maker's bindable tree views: the kept files name the namespace and use nothing of it.
namespace JetBrains.Application.UI.Controls.Collections.BindableTreeView.Node
{
  internal static class BindableTreeViewNodeNamespace
  {
  }
}
