// Stand-in for the maker's control factory: turns a view model into a WPF control that shows it
// through the data templates in scope.
using System.Windows;
using System.Windows.Controls;
using JetBrains.Application;
using JetBrains.Application.BuildScript.Application.Zones;
using JetBrains.Lifetimes;

namespace JetBrains.Common.UI.WPF.UIInteractive
{
  /// <summary>
  /// Loads only in a WPF-hosted UI.
  /// </summary>
  [ZoneMarker]
  public sealed class ZoneMarker : IRequire<IWpfUIEnvZone>
  {
  }

  public sealed class TopLevelControl
  {
    public TopLevelControl(FrameworkElement control) { Control = control; }

    public FrameworkElement Control { get; }
  }

  [ShellComponent]
  public class TopLevelControlFactory
  {
    public TopLevelControl CreateControl(Lifetime lifetime, object context) =>
      new TopLevelControl(context as FrameworkElement ?? new ContentControl { Content = context });
  }
}
