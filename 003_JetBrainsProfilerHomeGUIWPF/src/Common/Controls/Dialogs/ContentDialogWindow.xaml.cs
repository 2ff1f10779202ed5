using System.Windows;
using System.Windows.Controls;
using JetBrains.UI.Extensions;

namespace JetBrains.Profiler.Home.GUI.WPF.Common.Controls.Dialogs
{
  public partial class ContentDialogWindow : Window
  {
    /// <summary>
    /// Only loads the XAML layout.
    /// </summary>
    public ContentDialogWindow()
    {
      InitializeComponent();
    }
  }
}
