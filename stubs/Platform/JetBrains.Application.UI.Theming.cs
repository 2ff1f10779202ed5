// Stand-in for the maker's application theming settings.
using JetBrains.DataFlow;

namespace JetBrains.Application.UI.Theming
{
  public enum Theme
  {
    None
  }

  public interface IApplicationThemingConfig
  {
    IProperty<Theme> CurrentTheme { get; }
    IProperty<bool> SyncToVsTheme { get; }
    IProperty<bool> UseMainWindowChrome { get; }
  }
}
