/*
 * Selects a character range in a TextBox each time the bound SelectTextEvent fires, and by default
 * focuses the box afterwards. The handler is subscribed whenever the provider reports a text box,
 * under the lifetime it passes along.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using JetBrains.Common.UI.WPF.Transforms.Behaviors;
using JetBrains.Common.Util.DataPipes;
using JetBrains.Lifetimes;

namespace JetBrains.Profiler.Home.GUI.WPF.Common.Behaviors;

public class SelectTextBehavior : BehaviorWithLoadTracking<TextBox>
{
  public static readonly DependencyProperty SelectTextEventProperty =
    DependencyProperty.Register(nameof(SelectTextEvent), typeof(IDataEvent<Range>), typeof(SelectTextBehavior), new PropertyMetadata(null));

  public IDataEvent<Range> SelectTextEvent
  {
    get => (IDataEvent<Range>)GetValue(SelectTextEventProperty);
    set => SetValue(SelectTextEventProperty, value);
  }

  public bool FocusOnSelect { get; set; } = true;

  public SelectTextBehavior()
  {
    AssociatedObjectProvider.SubscribeWithLifetimeSafe(Lifetime.Eternal, (lt, textBox) =>
    {
      // The event is read only when a text box arrives, so a SelectTextEvent set later is not
      // subscribed until the next one.
      if (SelectTextEvent == null)
        return;

      SelectTextEvent.Subscribe(lt, range =>
      {
        // The range becomes a start and a length, so 2..5 selects three characters from index 2.
        // From-end indices are used as their plain values.
        textBox.Select(range.Start.Value, range.End.Value - range.Start.Value);
        if (FocusOnSelect)
          textBox.Focus();
      });
    });
  }
}
