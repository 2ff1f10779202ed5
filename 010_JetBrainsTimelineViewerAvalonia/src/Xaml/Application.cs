using Avalonia.Themes.Simple;

namespace JetBrains.Timeline.Standalone.Avalonia.Xaml
{
  /// <summary>
  /// The viewer's Avalonia application: the plain theme.
  /// </summary>
  public class Application : global::Avalonia.Application
  {
    public override void Initialize() => Styles.Add(new SimpleTheme());
  }
}
