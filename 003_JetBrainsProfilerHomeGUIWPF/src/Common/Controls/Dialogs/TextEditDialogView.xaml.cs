/*
 * Code-behind for a view defined in markup, which only loads its components.
 */
using System.Windows.Controls;

namespace JetBrains.Profiler.Home.GUI.WPF.Common.Controls.Dialogs;

public partial class TextEditDialogView : UserControl
{
  public TextEditDialogView() => InitializeComponent();
}
