// Stand-in for the maker's menu data constants: the kept files name the namespace and use nothing of it.
namespace JetBrains.Application.UI.Controls.Menu.DataConstants
{
  internal static class MenuDataConstantsNamespace
  {
  }
}
