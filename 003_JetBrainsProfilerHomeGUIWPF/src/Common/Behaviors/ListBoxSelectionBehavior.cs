/*
 * Stops a ListBox from changing its selection by keyboard and lets individual items opt out of
 * mouse selection. While attached, it swallows arrow, Page Up, Page Down, Home and End keys in the
 * preview phase. It also swallows a mouse press on an item whose attached IsSelectable is false.
 * Items are selectable by default.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Interactivity;
using System.Windows.Media;
using JetBrains.Common.UI.WPF;

namespace JetBrains.Profiler.Home.GUI.WPF.Common.Behaviors;

public class ListBoxSelectionBehavior : Behavior<ListBox>
{
  public static readonly DependencyProperty IsSelectableProperty =
    DependencyProperty.RegisterAttached("IsSelectable", typeof(bool), typeof(ListBoxSelectionBehavior),
      new PropertyMetadata(true));

  /// <summary>
  /// The value is read from the ListBoxItem under the mouse, so it must be set on the item
  /// container, not on its content.
  /// </summary>
  public static void SetIsSelectable(DependencyObject element, bool value)
  {
    element.SetValue(IsSelectableProperty, value);
  }

  public static bool GetIsSelectable(DependencyObject element)
  {
    return (bool)element.GetValue(IsSelectableProperty);
  }

  protected override void OnAttached()
  {
    base.OnAttached();
    AssociatedObject.PreviewMouseDown += OnPreviewMouseDown;
    AssociatedObject.PreviewKeyDown += OnKeyDown;
  }

  protected override void OnDetaching()
  {
    AssociatedObject.PreviewMouseDown -= OnPreviewMouseDown;
    AssociatedObject.PreviewKeyDown -= OnKeyDown;
    base.OnDetaching();
  }

  private void OnKeyDown(object sender, KeyEventArgs e)
  {
    if (e.Key == Key.Up || e.Key == Key.Down || e.Key == Key.Prior
        || e.Key == Key.Next || e.Key == Key.Home || e.Key == Key.End)
      e.Handled = true;
  }

  private void OnPreviewMouseDown(object sender, MouseButtonEventArgs e)
  {
    var position = e.GetPosition(AssociatedObject);
    var hitTestResult = VisualTreeHelper.HitTest(AssociatedObject, position);
    // The press point is hit-tested and the ListBoxItem ancestor of the hit element is looked up.
    // When no item is found, the press passes through unchanged.
    var item = hitTestResult?.VisualHit?.FindVisualParent<ListBoxItem>();
    if (item != null && !GetIsSelectable(item))
      e.Handled = true;
  }
}
