namespace JetBrains.Profiler.Profile
{
  /// <summary>
  /// Questions the profiler asks the user while a session starts.
  /// </summary>
  public interface IHostUI
  {
    bool ShowYesNo(string id, string message, bool defaultButton);
  }
}
