/*
 * Fills every color theme passed to it with the inherited SetThemeVs10 preset, as a shell
 * component created asynchronously on the primary thread.
 */
using JetBrains.Application;
using JetBrains.Application.UI.Components.Theming;
using JetBrains.Standalone.Shell.Components.Theming;

namespace JetBrains.dotTrace.Viewer.Components
{
  [ShellComponent(Application.Parts.Instantiation.ContainerAsyncPrimaryThread)]
  public class CommonStandaloneThemeColorFiller : StandaloneThemeColorFiller
  {
    public override void FillColorTheme(ColorTheme theme)
    {
      SetThemeVs10(theme);
    }
  }
}
