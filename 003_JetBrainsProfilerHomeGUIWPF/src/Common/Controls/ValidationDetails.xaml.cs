/*
 * Code-behind that only loads the XAML-defined validation details control.
 */
using System.Windows.Controls;

namespace JetBrains.Profiler.Home.GUI.WPF.Common.Controls
{
  public partial class ValidationDetails : UserControl
  {
    public ValidationDetails()
    {
      InitializeComponent();
    }
  }
}
