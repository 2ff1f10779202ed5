/*
 * Code-behind for a WPF user control; its constructor only loads the XAML markup.
 */
using System.Windows.Controls;

namespace JetBrains.Profiler.Home.GUI.WPF.Views
{
  public partial class CoreClrProfilingTemplateView : UserControl
  {
    public CoreClrProfilingTemplateView()
    {
      InitializeComponent();
    }
  }
}
