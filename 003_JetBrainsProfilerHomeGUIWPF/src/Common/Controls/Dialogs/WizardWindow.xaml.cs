/*
 * Window whose content comes from its markup, and the code only loads it.
 */
using System.Windows;

namespace JetBrains.Profiler.Home.GUI.WPF.Common.Controls.Dialogs;

public partial class WizardWindow : Window
{
  public WizardWindow() => InitializeComponent();
}
