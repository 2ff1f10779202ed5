// Stand-in for the maker's standalone shell theming: the component that fills the colour theme.
using JetBrains.Application.UI.Components.Theming;

namespace JetBrains.Standalone.Shell.Components.Theming
{
  public abstract class StandaloneThemeColorFiller
  {
    public abstract void FillColorTheme(ColorTheme theme);

    /// <summary>
    /// The light theme of the shell's classic look.
    /// </summary>
    protected void SetThemeVs10(ColorTheme theme) => theme.Name = "VS10";
  }
}
