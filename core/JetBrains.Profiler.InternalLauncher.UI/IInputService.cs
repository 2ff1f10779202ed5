using System;

namespace JetBrains.Profiler.InternalLauncher.UI
{
  /// <summary>
  /// The keyboard and clipboard as the controller sees them.
  /// </summary>
  public interface IInputService
  {
    event EventHandler CanExecuteChanged;
    bool IsLeftCtrlPressed { get; }
    void SetClipboardText(string text, bool unicode);
  }
}
