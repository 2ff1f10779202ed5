/*
 * Code-behind that only loads the XAML for the WinRT profiling template view.
 */
using System.Windows;
using System.Windows.Controls;
using JetBrains.UI.Extensions;
using JetBrains.Util;

namespace JetBrains.Profiler.Home.GUI.WPF.Views
{
  public partial class WinRtProfilingTemplateView
  {
    public WinRtProfilingTemplateView()
    {
      InitializeComponent();
    }
  }
}
