/*
 * Button whose click opens a file dialog through a bindable IDialogService, starts it from the
 * current Path and writes the chosen file back into Path. Path binds two-way by default, so a
 * plain binding carries the picked file back to its source. Filters is a plain property that is
 * passed unchanged into the dialog options.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using JetBrains.Profiler.Home.Presentation.Common.Controls.Dialogs;
using JetBrains.UI.Extensions;

namespace JetBrains.Profiler.Home.GUI.WPF.Common.Controls.Dialogs
{
  public partial class OpenFileDialogButton
  {
    public static readonly DependencyProperty PathProperty = DependencyProperty.Register(
      "Path", typeof(string), typeof(OpenFileDialogButton),
      new FrameworkPropertyMetadata(null) {BindsTwoWayByDefault = true});

    public static readonly DependencyProperty DialogServiceProperty = DependencyProperty.Register(
      nameof(DialogService), typeof(IDialogService), typeof(OpenFileDialogButton));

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

    public List<FileDialogFilter> Filters { get; set; }

    public OpenFileDialogButton()
    {
      InitializeComponent();
    }

    public async void OnClick(object sender, RoutedEventArgs e)
    {
      // Without a service the click does nothing.
      if (DialogService == null)
        return;

      var dialogOptions = new OpenFileDialogOptions {Filters = Filters};
      var path = JetBrains.Util.FileSystemPath.TryParse(Path);
      
      // Only a non-empty parsed Path seeds the dialog's initial file name and folder.
      if (path.IsNotEmpty)
      {
        dialogOptions.InitialFileName = path.Name;
        dialogOptions.Directory = path.Directory.FullPath;
      }

      var result = await DialogService.ShowOpenFileDialog(this.FindWindow(), dialogOptions);
      // A null or empty result leaves Path unchanged.
      if (!Util.StringUtil.IsNullOrEmpty(result))
      {
        SetValue(PathProperty, result);
      }
    }
  }
}
