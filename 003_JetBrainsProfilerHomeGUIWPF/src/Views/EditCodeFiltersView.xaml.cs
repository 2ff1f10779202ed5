/*
 * Code-behind for a WPF user control that only loads its markup.
 */
using System.Windows.Controls;

namespace JetBrains.Profiler.Home.GUI.WPF.Views
{
  public partial class EditCodeFiltersView : UserControl
  {
    public EditCodeFiltersView()
    {
      InitializeComponent();
    }
  }
}
