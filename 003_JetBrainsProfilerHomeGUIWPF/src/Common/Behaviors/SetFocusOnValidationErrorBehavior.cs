/*
 * Keeps validation display off on a control until a signal fires. On the signal it turns
 * validation on for the control and all its descendants, then activates the first element that has
 * an error: it focuses an ordinary control or opens a combo box's dropdown. The signal
 * subscription is tied to a lifetime that is rebuilt when the behavior attaches or Signal changes,
 * and ended when it detaches.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interactivity;
using JetBrains.Common.Util.DataPipes;
using JetBrains.Lifetimes;
using JetBrains.Profiler.Home.GUI.WPF.Common.Controls;
using JetBrains.UI.Extensions;

namespace JetBrains.Profiler.Home.GUI.WPF.Common.Behaviors
{
  public sealed class SetFocusOnValidationErrorBehavior : Behavior<Control>
  {
    public static readonly DependencyProperty SignalProperty =
      DependencyProperty.Register(
        nameof(Signal),
        typeof(IDataSignal),
        typeof(SetFocusOnValidationErrorBehavior),
        new FrameworkPropertyMetadata(null, OnSignalChanged));

    private LifetimeDefinition myLifetime;
    /// <summary>
    /// Cleared by the lifetime's termination callback, so OnSignal ignores a signal that arrives
    /// after its subscription has ended.
    /// </summary>
    private bool myIsSubscribed;

    public IDataSignal Signal {
      get => (IDataSignal) GetValue(SignalProperty);
      set => SetValue(SignalProperty, value);
    }

    protected override void OnAttached() {
      // Validation starts off, so no errors show until the first signal.
      AssociatedObject.SetValue(UiDataValidation.IsValidationEnabledProperty, false);
      SubscribeSignal();

      base.OnAttached();
    }

    protected override void OnDetaching() {
      myLifetime?.Terminate();

      base.OnDetaching();
    }

    /// <summary>
    /// This can run before the behavior is attached; OnSignal then returns early because
    /// AssociatedObject is null.
    /// </summary>
    private static void OnSignalChanged(DependencyObject d, DependencyPropertyChangedEventArgs e) {
      ((SetFocusOnValidationErrorBehavior) d).SubscribeSignal();
    }

    private void SubscribeSignal() {
      // Ending the old lifetime drops the previous subscription before a new one is made.
      myLifetime?.Terminate();
      myLifetime = null;

      if (Signal != null) {
        myLifetime = new LifetimeDefinition();
        myLifetime.Lifetime.OnTermination(() => myIsSubscribed = false);
        Signal.Subscribe(myLifetime.Lifetime, OnSignal);
        myIsSubscribed = true;
      }
    }

    private void OnSignal() {
      if (AssociatedObject == null || !myIsSubscribed)
        return;

      AssociatedObject.SetValue(UiDataValidation.IsValidationEnabledProperty, true);
      foreach (var descendant in AssociatedObject.FindSelfAndDescendants<DependencyObject>()) {
        descendant.SetValue(UiDataValidation.IsValidationEnabledProperty, true);
      }

      // Errors are looked for only after every element has validation turned on.
      foreach (var descendant in AssociatedObject.FindSelfAndDescendants<DependencyObject>()) {
        if ((bool) descendant.GetValue(Validation.HasErrorProperty)) {
          // Dynamic dispatch picks the Activate overload at runtime, so a ComboBox opens its
          // dropdown instead of taking focus.
          Activate((dynamic) descendant);
          return;
        }
      }
    }

    private void Activate(Control control) {
      control.Focus();
    }

    private void Activate(ComboBox control) {
      control.IsDropDownOpen = true;
    }
  }
}
