/*
 * Attached switches that let an element put off validation until it first loses focus.
 * IsValidationEnabled is inherited down the element tree and defaults to true. Setting
 * ValidateOnLostFocus to true turns validation off on that element and subscribes a LostFocus
 * handler that turns it back on.
 */
using System.Windows;
using System.Windows.Controls;

namespace JetBrains.Profiler.Home.GUI.WPF.Common.Controls
{
  public class UiDataValidation : FrameworkElement
  {
    public static readonly DependencyProperty IsValidationEnabledProperty =
      DependencyProperty.RegisterAttached(
        "IsValidationEnabled", typeof(bool), typeof(UiDataValidation),
        new FrameworkPropertyMetadata(true, FrameworkPropertyMetadataOptions.Inherits));

    public static readonly DependencyProperty ValidateOnLostFocusProperty =
      DependencyProperty.RegisterAttached(
        "ValidateOnLostFocus", typeof(bool), typeof(UiDataValidation),
        new FrameworkPropertyMetadata(false, OnValidateOnLostFocusChanged));

    public bool ValidateOnLostFocus
    {
      get => (bool)GetValue(ValidateOnLostFocusProperty);
      set => SetValue(ValidateOnLostFocusProperty, value);
    }

    public bool IsValidationEnabled
    {
      get => (bool)GetValue(IsValidationEnabledProperty);
      set => SetValue(IsValidationEnabledProperty, value);
    }

    private static void OnValidateOnLostFocusChanged(DependencyObject sender,
      DependencyPropertyChangedEventArgs e)
    {
      var element = sender as UIElement;
      if (element == null)
        return;

      // LostFocus bubbles, so focus leaving any descendant also re-enables validation; the handler
      // stays subscribed, so later focus losses keep validation enabled.
      if ((bool)e.NewValue)
      {
        element.SetValue(IsValidationEnabledProperty, false);
        element.LostFocus += OnFrameworkElementLostFocus;
      }
      else
      {
        // Turning the option off re-enables validation at once and removes the handler.
        element.SetValue(IsValidationEnabledProperty, true);
        element.LostFocus -= OnFrameworkElementLostFocus;
      }
    }

    private static void OnFrameworkElementLostFocus(object sender, RoutedEventArgs e)
    {
      if (sender is FrameworkElement element)
        element.SetValue(IsValidationEnabledProperty, true);
    }
  }
}
