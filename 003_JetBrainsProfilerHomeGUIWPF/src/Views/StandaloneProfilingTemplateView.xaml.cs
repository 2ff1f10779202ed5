/*
 * Code-behind for a WPF user control whose constructor only loads its XAML.
 */
using System.Windows.Controls;

namespace JetBrains.Profiler.Home.GUI.WPF.Views
{
  public partial class StandaloneProfilingTemplateView : UserControl
  {
    public StandaloneProfilingTemplateView()
    {
      InitializeComponent();
    }
  }
}
