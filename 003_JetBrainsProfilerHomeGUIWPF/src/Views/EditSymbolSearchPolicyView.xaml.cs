/*
 * Code-behind for a WPF user control whose constructor just loads its XAML.
 */
using System.Windows.Controls;
using JetBrains.Lifetimes;

namespace JetBrains.Profiler.Home.GUI.WPF.Views
{
  public partial class EditSymbolSearchPolicyView : UserControl
  {
    public EditSymbolSearchPolicyView()
    {
      InitializeComponent();
    }
  }
}
