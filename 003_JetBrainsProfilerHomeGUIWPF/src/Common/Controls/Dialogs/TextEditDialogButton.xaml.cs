/*
 * A control whose click handler opens a text-editing dialog through the bound dialog service,
 * seeded with the current Text. The edited text is written back only when the dialog result is
 * true. Text binds two-way by default, so an accepted edit reaches the bound source.
 */
using System.Windows;
using System.Windows.Controls;
using JetBrains.Profiler.Home.Presentation.Common.Controls.Dialogs;
using JetBrains.UI.Extensions;

namespace JetBrains.Profiler.Home.GUI.WPF.Common.Controls.Dialogs;

public partial class TextEditDialogButton : UserControl
{
  public static readonly DependencyProperty TextProperty =
    DependencyProperty.Register(nameof(Text), typeof(string), typeof(TextEditDialogButton),
      new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

  public static readonly DependencyProperty DialogServiceProperty =
    DependencyProperty.Register(nameof(DialogService), typeof(IDialogService), typeof(TextEditDialogButton));

  public IDialogService DialogService
  {
    get => (IDialogService)GetValue(DialogServiceProperty);
    set => SetValue(DialogServiceProperty, value);
  }

  public string Text
  {
    get => (string)GetValue(TextProperty);
    set => SetValue(TextProperty, value);
  }

  public TextEditDialogButton() => InitializeComponent();

  public async void OnClick(object sender, RoutedEventArgs e)
  {
    // Clicks do nothing until a dialog service is set.
    if (DialogService == null)
      return;

    var result = await DialogService.ShowTextEditDialog((string)GetValue(TextProperty), this.FindWindow());
    // When DialogResult is false, the edited text is dropped even if it changed.
    if (result.DialogResult)
      SetValue(TextProperty, result.Text);
  }
}
