/*
 * Attached boolean IsLoading, false by default, that any element can carry; it has no change
 * callback, so setting it only records a value for bindings or triggers to read.
 */
using System.Windows;

namespace JetBrains.Profiler.Home.GUI.WPF.Common
{
  public class ComboBoxEx
  {
    public static readonly DependencyProperty IsLoadingProperty = DependencyProperty.RegisterAttached(
      "IsLoading", typeof(bool), typeof(ComboBoxEx), new PropertyMetadata(false));

    public static void SetIsLoading(DependencyObject element, bool value)
    {
      element.SetValue(IsLoadingProperty, value);
    }

    public static bool GetIsLoading(DependencyObject element)
    {
      return (bool)element.GetValue(IsLoadingProperty);
    }
  }
}
