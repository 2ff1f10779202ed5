/*
 * Code-behind for the templates list control: the constructor loads its XAML, and the handler
 * below takes mouse button presses without acting on them.
 */
using System.Windows.Controls;
using System.Windows.Input;
using JetBrains.Profiler.Home.GUI.WPF.ViewModels;
using JetBrains.Profiler.Home.Presentation.Interface.ProfilingTemplate;

namespace JetBrains.Profiler.Home.GUI.WPF.Views
{
  public partial class ProfilingTemplatesListView : UserControl
  {
    public ProfilingTemplatesListView()
    {
      InitializeComponent();
    }

    /// <summary>
    /// Changes to the handler's name must be made in the XAML too.
    /// </summary>
    private void TemplatesList_OnMouseDown(object sender, MouseButtonEventArgs e)
    {
    }
  }
}
