/*
 * Code-behind for a WPF user control; the constructor only loads its XAML, where the control's
 * content is declared.
 */
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using JetBrains.Lifetimes;
using JetBrains.Profiler.Home.GUI.WPF.Common.Behaviors;
using JetBrains.Profiler.Home.GUI.WPF.ViewModels;
using JetBrains.Profiler.Home.Implementation.FileManagement;
using JetBrains.Profiler.Home.Presentation.Common.Controls.Dialogs;
using JetBrains.Profiler.Home.Presentation.Interface.ProfilingTemplate;
using JetBrains.UI.Wpf;
using JetBrains.UI.Wpf.Interop;
using MessageBox = JetBrains.UI.Wpf.MessageBox.MessageBox;

namespace JetBrains.Profiler.Home.GUI.WPF.Views
{
  public partial class NetProcessProfilingTemplateView : UserControl
  {
    public NetProcessProfilingTemplateView()
    {
      // InitializeComponent is generated from the matching XAML file and must run before any
      // element declared there is touched.
      InitializeComponent();
    }
  }
}
