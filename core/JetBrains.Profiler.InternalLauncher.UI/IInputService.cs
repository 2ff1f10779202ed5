namespace JetBrains.Profiler.InternalLauncher.UI
{
  /// <summary>
  /// The clipboard as the controller sees it.
  /// </summary>
  public interface IInputService
  {
    void SetClipboardText(string text, bool unicode);
  }
}
