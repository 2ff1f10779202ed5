/*
 * Lets the user type on an element to build the FilterText string. Typed text is appended to it,
 * Backspace removes the last character and Escape clears it. Each handled event is marked as
 * handled, and focus goes back to the element.
 */
using JetBrains.Util;
using System;
using System.Windows;
using System.Windows.Input;
using System.Windows.Interactivity;

namespace JetBrains.Profiler.Home.GUI.WPF.Common.Behaviors {

  public class UserTypeToFilterBehavior : Behavior<UIElement> {

    public static readonly DependencyProperty FilterTextProperty = DependencyProperty.Register(
      nameof(FilterText),
      typeof(string),
      typeof(UserTypeToFilterBehavior),
      new PropertyMetadata(null));

    public string FilterText {
      get => (string) GetValue(FilterTextProperty);
      set => SetValue(FilterTextProperty, value);
    }


    protected override void OnAttached() {
      base.OnAttached();
      AssociatedObject.TextInput += OnTextInput;
      AssociatedObject.KeyDown += OnKeyDown;
    }

    protected override void OnDetaching() {
      AssociatedObject.TextInput -= OnTextInput;
      AssociatedObject.KeyDown -= OnKeyDown;
      base.OnDetaching();
    }

    private void OnTextInput(object sender, TextCompositionEventArgs e) {

      // Events already handled elsewhere, for example by a text box, are left alone.
      if (e.Handled || e.Text == null)
        return;

      // A null filter counts as empty, so typing "a" and then "b" gives "ab".
      FilterText = (FilterText ?? String.Empty) + e.Text;
      e.Handled = true;
      AssociatedObject.Focus();
    }

    private void OnKeyDown(object sender, KeyEventArgs e) {
      if (e.Handled)
        return;

      switch (e.Key) {
        case Key.Escape:
          FilterText = null;
          break;

        case Key.Back:
          // "ab" becomes "a", and "a" becomes an empty string; only a null or empty filter becomes
          // null.
          FilterText = FilterText.IsNullOrEmpty() ? null : FilterText.Substring(0, FilterText.Length - 1);
          break;
        default:
          // Other keys are not marked handled, so they keep routing.
          return;
      }

      e.Handled = true;

      AssociatedObject.Focus();
    }
  }
}
