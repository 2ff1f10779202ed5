/*
 * Defines the settings key for the controller window's saved UI state. It holds always-on-top
 * (default true), diagram part kept open (default false), and position and size (default null),
 * with descriptions taken from the Strings resources.
 */
using System.Reflection;
using JetBrains.Application.Settings;
using JetBrains.Profiler.InternalLauncher.Resources;
using JetBrains.UI.Settings;

namespace JetBrains.Profiler.InternalLauncher.InternalLauncher
{
  [SettingsKey(typeof(Missing), typeof(Strings), "ControllerUiSettingsSettingDescription")]
  public class ControllerUiSettings
  {
    [SettingsEntry(true, typeof(Strings), "AlwaysOnTopSettingDescription")]
    public readonly bool AlwaysOnTop;

    [SettingsEntry(false, typeof(Strings), "DiagramPartKeptOpenSettingDescription")]
    public readonly bool DiagramPartKeptOpen;

    [SettingsEntry(null, typeof(Strings), "ControllerRectSettingDescription")]
    public readonly OwnedDialogPosition PositionAndSize;
  }
}
