/*
 * Implements IInputService with WPF. Command requery notifications come from
 * CommandManager.RequerySuggested, and the Ctrl check reads only the left Ctrl key. Clipboard text
 * is set either explicitly as Unicode text or in the default format.
 */
using System;
using System.Windows;
using System.Windows.Input;

namespace JetBrains.Profiler.InternalLauncher.UI
{
  public class WpfInputService : IInputService
  {
    public event EventHandler CanExecuteChanged
    {
      add { CommandManager.RequerySuggested += value; }
      remove { CommandManager.RequerySuggested -= value; }
    }

    public bool IsLeftCtrlPressed => Keyboard.IsKeyDown(Key.LeftCtrl);

    public void SetClipboardText(string text, bool unicode)
    {
      if (unicode)
      {
        Clipboard.SetText(text, TextDataFormat.UnicodeText);
        return;
      }

      Clipboard.SetText(text);
    }
  }
}
