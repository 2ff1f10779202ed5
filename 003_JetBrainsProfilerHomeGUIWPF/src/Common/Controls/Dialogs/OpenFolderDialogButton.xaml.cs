/*
 * A control whose click handler lets the user pick a folder through the bound dialog service. The
 * current Path is the dialog's starting directory, and the chosen folder is written back into
 * Path.
 */
using System.Windows;
using System.Windows.Controls;
using JetBrains.Profiler.Home.Presentation.Common.Controls.Dialogs;
using JetBrains.UI.Extensions;
using JetBrains.Util;

namespace JetBrains.Profiler.Home.GUI.WPF.Common.Controls.Dialogs;

public partial class OpenFolderDialogButton : UserControl
{
  /// <summary>
  /// Path binds two-way by default, so a chosen folder reaches the bound source without declaring a
  /// binding mode.
  /// </summary>
  public static readonly DependencyProperty PathProperty =
    DependencyProperty.Register(nameof(Path), typeof(string), typeof(OpenFolderDialogButton),
      new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

  public static readonly DependencyProperty DialogServiceProperty =
    DependencyProperty.Register(nameof(DialogService), typeof(IDialogService), typeof(OpenFolderDialogButton));

  public IDialogService DialogService
  {
    get => (IDialogService)GetValue(DialogServiceProperty);
    set => SetValue(DialogServiceProperty, value);
  }

  public string Path
  {
    get => (string)GetValue(PathProperty);
    set => SetValue(PathProperty, value);
  }

  public OpenFolderDialogButton() => InitializeComponent();

  public async void OnClick(object sender, RoutedEventArgs e)
  {
    // Without a dialog service, the click does nothing.
    if (DialogService == null)
      return;

    var dialogOptions = new OpenFolderDialogOptions
    {
      Directory = (string)GetValue(PathProperty)
    };
    var path = await DialogService.ShowOpenFolderDialog(this.FindWindow(), dialogOptions);
    // A null or empty result leaves Path as it was.
    if (!path.IsNullOrEmpty())
      SetValue(PathProperty, path);
  }
}
