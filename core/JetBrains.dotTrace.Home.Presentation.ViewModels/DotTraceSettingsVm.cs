namespace JetBrains.dotTrace.Home.Presentation.ViewModels
{
  /// <summary>
  /// The profiler's settings on the home screens.
  /// </summary>
  public class DotTraceSettingsVm
  {
  }
}
