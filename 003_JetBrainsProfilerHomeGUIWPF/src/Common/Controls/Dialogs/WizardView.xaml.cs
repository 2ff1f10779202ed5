using System.Windows.Controls;

namespace JetBrains.Profiler.Home.GUI.WPF.Common.Controls.Dialogs;

public partial class WizardView : UserControl
{
  /// <summary>
  /// View for wizard content. Its layout is defined in XAML.
  /// </summary>
  public WizardView() => InitializeComponent();
}
