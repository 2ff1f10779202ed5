// Stand-in for the maker's native hooks: the input messages that reach the dispatcher's thread.
using System;
using System.Windows.Interop;
using JetBrains.Interop.WinApi;
using JetBrains.Lifetimes;
using JetBrains.Threading;

namespace JetBrains.Application.Interop.NativeHook
{
  public sealed class WindowsMessageEventArgs : EventArgs
  {
    public WindowsMessageEventArgs(WindowsMessage message, IntPtr wParam)
    {
      Message = message;
      WParam = wParam;
    }

    public WindowsMessage Message { get; }
    public IntPtr WParam { get; }
  }

  /// <summary>
  /// The input messages of the main thread.
  /// </summary>
  public interface IWindowsHookManager
  {
  }

  public sealed class WindowsHookManager : IWindowsHookManager
  {
    private readonly JetDispatcher myDispatcher;

    public WindowsHookManager(Lifetime lifetime, JetDispatcher dispatcher) { myDispatcher = dispatcher; }

    /// <summary>
    /// The handler sees each message of the thread while the lifetime lasts.
    /// </summary>
    public void AdviseInputMessage(Lifetime lifetime, Action<WindowsMessageEventArgs> handler)
    {
      ThreadMessageEventHandler filter = (ref MSG msg, ref bool handled) =>
        handler(new WindowsMessageEventArgs((WindowsMessage) msg.message, msg.wParam));
      myDispatcher.Dispatcher.Invoke(() => ComponentDispatcher.ThreadFilterMessage += filter);
      lifetime.OnTermination(() => myDispatcher.Dispatcher.BeginInvoke(new Action(() => ComponentDispatcher.ThreadFilterMessage -= filter)));
    }
  }
}
