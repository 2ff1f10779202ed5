/*
 * Loads its markup-defined view and passes the finish event on to the WizardVm held in its
 * DataContext.
 */
using System.Windows;
using System.Windows.Controls;
using JetBrains.Profiler.Home.Presentation.Common.Controls.Dialogs;

namespace JetBrains.Profiler.Home.GUI.WPF.Common.Controls.Dialogs;

public partial class WizardView : UserControl
{
  public WizardView() => InitializeComponent();

  /// <summary>
  /// The cast throws if DataContext is not a WizardVm.
  /// </summary>
  private void OnFinish(object sender, RoutedEventArgs e) => ((WizardVm) DataContext).Finish();
}
