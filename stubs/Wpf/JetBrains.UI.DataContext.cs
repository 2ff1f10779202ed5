// Stand-in for the maker's data contexts of WPF controls: a holder of the control made for a view model.
using System.Windows;

namespace JetBrains.UI.DataContext
{
  public interface IControlHolder
  {
    FrameworkElement Control { get; }
  }

  public static class ControlHolderEx
  {
    public static FrameworkElement AsFrameworkElement(this IControlHolder holder) => holder.Control;
  }
}
