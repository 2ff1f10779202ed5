// Stand-in for the maker's WPF message boxes: the WPF launchers show the platform's messages and
// questions in them; the kept files name the class and call none of its members.
using System.Windows;
using System.Windows.Threading;
using JetBrains.Interop.WinApi;

namespace JetBrains.UI.Wpf.MessageBox
{
  public static class MessageBox
  {
    /// <summary>
    /// The platform's messages and questions show, on the dispatcher's thread, in a WPF message box
    /// owned by that thread's active window, with the buttons, icon and default button asked for.
    /// </summary>
    public static void ShowPlatformMessagesOn(Dispatcher dispatcher)
    {
      JetBrains.Util.MessageBox.Presenter = (caption, text) => Show(dispatcher, caption, text, 0);
      JetBrains.Util.MessageBox.Asker = (caption, text, options) => Show(dispatcher, caption, text, options);
    }

    // WPF's buttons, icons and results have the values of the system's MB_ flags and button codes.
    private static DialogBoxCommandId Show(Dispatcher dispatcher, string caption, string text, int options) =>
      dispatcher.Invoke(() => (DialogBoxCommandId) System.Windows.MessageBox.Show(text, caption, (MessageBoxButton) (options & 0xF),
        (MessageBoxImage) (options & 0xF0), (options & 0x100) != 0 ? MessageBoxResult.No : MessageBoxResult.None));
  }
}
