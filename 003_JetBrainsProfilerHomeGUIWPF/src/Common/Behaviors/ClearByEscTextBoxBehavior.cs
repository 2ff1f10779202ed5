/*
 * Clears a TextBox's text when Escape is pressed, listening to KeyDown only while the behavior is
 * attached.
 */
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Interactivity;

namespace JetBrains.Profiler.Home.GUI.WPF.Common.Behaviors;

public class ClearByEscTextBoxBehavior : Behavior<TextBox>
{
  protected override void OnAttached()
  {
    AssociatedObject.KeyDown += OnKeyDown;
    base.OnAttached();
  }

  protected override void OnDetaching()
  {
    AssociatedObject.KeyDown -= OnKeyDown;
    base.OnDetaching();
  }

  private void OnKeyDown(object sender, KeyEventArgs e)
  {
    if (e.Key != Key.Escape)
      return;
    AssociatedObject.Text = string.Empty;
    // Marking the event handled stops later handlers on the route from also reacting to this
    // Escape.
    e.Handled = true;
  }
}
