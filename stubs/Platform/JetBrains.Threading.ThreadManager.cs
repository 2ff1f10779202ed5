// Stand-in for the maker's single-threaded-apartment executor, on whose thread an IDE is queried:
// here the host's main loop.
using JetBrains.Application;
using JetBrains.Application.Parts;
using JetBrains.Application.Threading;

namespace JetBrains.Threading.ThreadManager
{
  public interface IStaExecutor
  {
    JetDispatcher GetTargetDispatcher();
  }

  [ShellComponent(Instantiation.DemandAnyThreadSafe)]
  public sealed class StaExecutor : IStaExecutor
  {
    private readonly IThreading myThreading;

    public StaExecutor(IThreading threading) { myThreading = threading; }

    public JetDispatcher GetTargetDispatcher() => myThreading.Dispatcher;
  }
}
