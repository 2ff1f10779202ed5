// Stand-in for the maker's threading library: the dispatcher of the calling thread.
using System.Windows.Threading;

namespace JetBrains.Threading
{
  public sealed class JetDispatcher
  {
    private JetDispatcher(Dispatcher dispatcher) { Dispatcher = dispatcher; }

    public Dispatcher Dispatcher { get; }

    public static JetDispatcher CurrentDispatcher => new JetDispatcher(Dispatcher.CurrentDispatcher);
  }
}
