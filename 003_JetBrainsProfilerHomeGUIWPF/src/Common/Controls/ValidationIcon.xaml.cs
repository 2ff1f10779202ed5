/*
 * Code-behind that only loads the XAML-defined validation icon control.
 */
using System.Windows.Controls;

namespace JetBrains.Profiler.Home.GUI.WPF.Common.Controls
{
  public partial class ValidationIcon : UserControl
  {
    public ValidationIcon()
    {
      InitializeComponent();
    }
  }
}
