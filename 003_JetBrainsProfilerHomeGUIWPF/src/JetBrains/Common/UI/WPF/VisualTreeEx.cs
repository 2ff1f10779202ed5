using System.Windows;
using System.Windows.Media;

namespace JetBrains.Common.UI.WPF
{
  public static class VisualTreeEx
  {
    /// <summary>
    /// The nearest element of the type above the element in the visual tree, or null.
    /// </summary>
    public static T FindVisualParent<T>(this DependencyObject element) where T : DependencyObject
    {
      for (var parent = element == null ? null : VisualTreeHelper.GetParent(element); parent != null; parent = VisualTreeHelper.GetParent(parent))
        if (parent is T found)
          return found;
      return null;
    }
  }
}
