// Stand-in for the maker's WPF message boxes; the kept files name the class and call none of its members.
namespace JetBrains.UI.Wpf.MessageBox
{
  public static class MessageBox
  {
  }
}
