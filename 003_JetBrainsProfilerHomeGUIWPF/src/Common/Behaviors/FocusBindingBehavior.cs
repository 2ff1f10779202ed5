/*
 * Pushes the bindable IsFocused value onto a control's keyboard focus. True focuses the control,
 * and false clears the focused element of the control's focus scope. Focus changes made by the
 * user are not written back to IsFocused.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Interactivity;

namespace JetBrains.Profiler.Home.GUI.WPF.Common.Behaviors;

public class FocusBindingBehavior : Behavior<Control>
{
  public static readonly DependencyProperty IsFocusedProperty =
    DependencyProperty.Register(nameof(IsFocused), typeof(bool), typeof(FocusBindingBehavior),
      new FrameworkPropertyMetadata(false, OnIsFocusedChanged));

  public bool IsFocused
  {
    get => (bool)GetValue(IsFocusedProperty);
    set => SetValue(IsFocusedProperty, value);
  }

  protected override void OnAttached()
  {
    base.OnAttached();
    // This is queued on the dispatcher, so the initial IsFocused value is applied after the
    // current dispatcher operation finishes rather than during attachment.
    Dispatcher.InvokeAsync(TryFocus);
  }

  private static void OnIsFocusedChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
  {
    var self = (FocusBindingBehavior)d;
    self.TryFocus();
  }

  private void TryFocus()
  {
    // Property changes that arrive before attach or after detach are ignored.
    if (AssociatedObject == null)
      return;

    if (IsFocused)
    {
      if (!AssociatedObject.IsFocused)
        AssociatedObject.Focus();
    }
    else
    {
      // Focus is cleared only when this control holds it, so focus on any other element is left
      // alone.
      if (AssociatedObject.IsFocused)
        FocusManager.SetFocusedElement(FocusManager.GetFocusScope(AssociatedObject), null);
    }
  }
}
