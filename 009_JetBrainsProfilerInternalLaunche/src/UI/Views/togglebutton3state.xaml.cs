/*
 * Adds a toggle button with three image properties, one per look, and its own plain bool
 * IsChecked. Each property is an ordinary dependency property with a CLR wrapper.
 */
namespace JetBrains.Profiler.InternalLauncher.UI.Views
{
  using System.Windows;
  using System.Windows.Controls.Primitives;
  using System.Windows.Media;
  using JetBrains.Annotations;

  public partial class ToggleButton3State : ToggleButton
  {
    public ToggleButton3State() => InitializeComponent();

    public static readonly DependencyProperty EnabledUncheckedProperty = DependencyProperty.Register(
      nameof(EnabledUnchecked),
      typeof(ImageSource),
      typeof(ToggleButton3State));

    [CanBeNull]
    public ImageSource EnabledUnchecked
    {
      get => (ImageSource) GetValue(EnabledUncheckedProperty);
      set => SetValue(EnabledUncheckedProperty, value);
    }

    public static readonly DependencyProperty DisabledUncheckedProperty = DependencyProperty.Register(
      nameof(DisabledUnchecked),
      typeof(ImageSource),
      typeof(ToggleButton3State));

    [CanBeNull]
    public ImageSource DisabledUnchecked
    {
      get => (ImageSource) GetValue(DisabledUncheckedProperty);
      set => SetValue(DisabledUncheckedProperty, value);
    }

    public static readonly DependencyProperty EnabledCheckedProperty = DependencyProperty.Register(
      nameof(EnabledChecked),
      typeof(ImageSource),
      typeof(ToggleButton3State));

    [CanBeNull]
    public ImageSource EnabledChecked
    {
      get => (ImageSource) GetValue(EnabledCheckedProperty);
      set => SetValue(EnabledCheckedProperty, value);
    }

    /// <summary>
    /// Hides the inherited nullable IsChecked with a separate two-state bool property. Code that
    /// sees the control as a ToggleButton reads the base property instead, and XAML or bindings
    /// setting this property bypass the wrapper below.
    /// </summary>
    public new static readonly DependencyProperty IsCheckedProperty = DependencyProperty.Register(
      nameof(IsChecked),
      typeof(bool),
      typeof(ToggleButton3State));

    public new bool IsChecked
    {
      get => (bool) GetValue(IsCheckedProperty);
      set
      {
        // Only a changed value is written, so assigning the current value does nothing.
        if (value != IsChecked)
          SetValue(IsCheckedProperty, value);
      }
    }
  }
}
