/*
 * Code-behind for a WPF user control that only loads its XAML markup, with no extra logic.
 */
using System.Windows.Controls;
using JetBrains.Profiler.Home.Presentation.Interface.ProfilingTemplate;

namespace JetBrains.Profiler.Home.GUI.WPF.Views
{
  public partial class RunningProcessesListView : UserControl
  {
    public RunningProcessesListView()
    {
      InitializeComponent();
    }
  }
}
