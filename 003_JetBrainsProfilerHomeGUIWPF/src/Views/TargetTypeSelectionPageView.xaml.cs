/*
 * Code-behind for a WPF user control; the constructor does nothing beyond loading its XAML.
 */
using System.Windows;
using System.Windows.Controls;
using JetBrains.Util;

namespace JetBrains.Profiler.Home.GUI.WPF.Views
{
  public partial class TargetTypeSelectionPageView : UserControl
  {
    public TargetTypeSelectionPageView()
    {
      InitializeComponent();
    }
  }
}
