using System.Windows;
using System.Windows.Controls;
using JetBrains.Application;
using JetBrains.Application.Parts;
using JetBrains.Lifetimes;
using JetBrains.UI.DataContext;

namespace JetBrains.Common.UI.WPF.UIInteractive
{
  /// <summary>
  /// Makes the control that shows a view model: the view is the data template for the view model's
  /// type found in the resources.
  /// </summary>
  [ShellComponent(Instantiation.DemandAnyThreadSafe)]
  public class TopLevelControlFactory
  {
    public TopLevelControl CreateControl(Lifetime lifetime, object viewModel)
    {
      var control = new ContentControl {Content = viewModel, Focusable = false};
      lifetime.OnTermination(() => control.Content = null);
      return new TopLevelControl(control);
    }
  }

  public sealed class TopLevelControl : IControlHolder
  {
    public TopLevelControl(FrameworkElement control) { Control = control; }

    public FrameworkElement Control { get; }
  }
}
