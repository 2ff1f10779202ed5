/*
 * Shell-wide icon theme property whose value is set at construction to the dark theme with no
 * Fluent Design extension.
 */
using JetBrains.Application;
using JetBrains.Application.Parts;
using JetBrains.Application.UI.Icons.Settings;
using JetBrains.DataFlow;

namespace JetBrains.TimelineViewer.Avalonia.Components
{
  [ShellComponent(Instantiation.DemandAnyThreadSafe)]
  public class TimelineIconThemeAspectOverride : Property<IconThemeFullSelection>
  {
    public TimelineIconThemeAspectOverride()
      : base("TimelineIconThemeAspectOverride")
    {
      Value = new IconThemeFullSelection(IconThemeSelection.Dark, IconThemeSelectionExtensionForFluentDesign.None);
    }
  }
}
