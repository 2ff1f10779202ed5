/*
 * Button that, when clicked, empties the Text of the TextBox held in its TextBox property, and
 * does nothing if that property is null.
 */
using System.Windows;
using System.Windows.Controls;

namespace JetBrains.Profiler.Home.GUI.WPF.Common.Controls
{
  public class ClearTextBoxButton : Button
  {
    public static readonly DependencyProperty TextBoxProperty = DependencyProperty.Register("TextBox", typeof(TextBox), typeof(ClearTextBoxButton));

    public TextBox TextBox
    {
      get => (TextBox)GetValue(TextBoxProperty);
      set => SetValue(TextBoxProperty, value);
    }

    /// <summary>
    /// Base OnClick is not called, so the Click event and any Command are not raised.
    /// </summary>
    protected override void OnClick()
    {
      if (TextBox != null)
        TextBox.Text = string.Empty;
    }
  }
}
