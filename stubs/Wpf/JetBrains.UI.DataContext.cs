// Stand-in for the maker's control helpers: the WPF element of a control made by the control factory.
using System.Windows;
using JetBrains.Common.UI.WPF.UIInteractive;

namespace JetBrains.UI.DataContext
{
  public static class TopLevelControlEx
  {
    public static FrameworkElement AsFrameworkElement(this TopLevelControl control) => control.Control;
  }
}
