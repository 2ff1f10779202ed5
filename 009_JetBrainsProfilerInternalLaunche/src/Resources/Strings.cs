/*
 * Returns fixed descriptions for the controller window's settings: whether it stays on top,
 * whether its diagram stays open, and its bounds.
 */
namespace JetBrains.Profiler.InternalLauncher.Resources
{
  /// <summary>
  /// The descriptions of the controller's settings.
  /// </summary>
  public static class Strings
  {
    public static string ControllerUiSettingsSettingDescription => "Controller window";
    public static string AlwaysOnTopSettingDescription => "Keep the controller window on top of other windows";
    public static string DiagramPartKeptOpenSettingDescription => "Keep the controller's diagram open";
    /// <summary>
    /// One stored rectangle covers both the window's position and its size.
    /// </summary>
    public static string ControllerRectSettingDescription => "Position and size of the controller window";
  }
}
