using System.Windows.Controls;

namespace JetBrains.dotTrace.Configuration2Xml.Templates
{
  /// <summary>
  /// Interaction logic for DotTraceProfilingView.xaml
  /// </summary>
  public partial class DotTraceProfilingView : UserControl
  {
    public DotTraceProfilingView()
    {
      InitializeComponent();
    }
  }
}
