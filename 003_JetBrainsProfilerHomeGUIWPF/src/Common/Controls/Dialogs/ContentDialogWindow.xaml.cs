/*
 * Window code-behind whose OK and Cancel handlers forward to Ok or Cancel on the sender's
 * DataContext, which must be a ContentDialogVm or the cast fails.
 */
using System.Windows;
using System.Windows.Controls;
using JetBrains.Profiler.Home.Presentation.Common.Controls.Dialogs;
using JetBrains.UI.Extensions;

namespace JetBrains.Profiler.Home.GUI.WPF.Common.Controls.Dialogs
{
  public partial class ContentDialogWindow : Window
  {
    public ContentDialogWindow()
    {
      InitializeComponent();
    }

    private void OnOk(object sender, RoutedEventArgs e) => ((ContentDialogVm) ((FrameworkElement) sender).DataContext).Ok();

    private void OnCancel(object sender, RoutedEventArgs e) => ((ContentDialogVm) ((FrameworkElement) sender).DataContext).Cancel();
  }
}
