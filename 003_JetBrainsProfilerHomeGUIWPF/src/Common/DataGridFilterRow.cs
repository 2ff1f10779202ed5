/*
 * Two attached properties for a data grid's filter row: FilterString, which is null by default and
 * binds two-way by default, and IsFilterRowVisible, which is false by default. Neither has a
 * change callback, so both only store values for templates or bindings that read them.
 */
using System.Windows;

namespace JetBrains.Profiler.Home.GUI.WPF.Common
{
  public class DataGridFilterRow
  {
    /// <summary>
    /// Two-way by default, so text typed into a bound filter box flows back to its source without
    /// setting Mode=TwoWay.
    /// </summary>
    public static readonly DependencyProperty FilterStringProperty = DependencyProperty.RegisterAttached(
      "FilterString", typeof(string), typeof(DataGridFilterRow),
      new FrameworkPropertyMetadata(null) {BindsTwoWayByDefault = true});

    public static void SetFilterString(DependencyObject element, string value)
    {
      element.SetValue(FilterStringProperty, value);
    }

    public static string GetFilterString(DependencyObject element)
    {
      return (string)element.GetValue(FilterStringProperty);
    }

    public static readonly DependencyProperty IsFilterRowVisibleProperty = DependencyProperty.RegisterAttached(
      "IsFilterRowVisible", typeof(bool), typeof(DataGridFilterRow),
      new PropertyMetadata(false));

    public static void SetIsFilterRowVisible(DependencyObject element, bool value)
    {
      element.SetValue(IsFilterRowVisibleProperty, value);
    }

    public static bool GetIsFilterRowVisible(DependencyObject element)
    {
      return (bool)element.GetValue(IsFilterRowVisibleProperty);
    }
  }
}
