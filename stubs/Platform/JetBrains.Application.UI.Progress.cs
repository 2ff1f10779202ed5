// Stand-in for the maker's UI task executor: runs a task with a progress indicator and waits for it.
using System;
using System.Threading.Tasks;
using JetBrains.Application;
using JetBrains.Application.Parts;
using JetBrains.Application.Progress;
using JetBrains.Lifetimes;

namespace JetBrains.Application.UI.Progress
{
  public enum TaskCancelable
  {
    No,
    Yes
  }

  [ShellComponent(Instantiation.DemandAnyThreadSafe)]
  public class UITaskExecutor
  {
    public ITaskExecutor FreeThreaded { get; } = new ThreadPoolTaskExecutor();

    private sealed class ThreadPoolTaskExecutor : ITaskExecutor
    {
      public bool ExecuteTask(string name, TaskCancelable cancelable, Action<IProgressIndicator> task)
      {
        using (var lifetime = new LifetimeDefinition())
          Task.Run(() => task(new ProgressIndicator(lifetime.Lifetime))).Wait();
        return true;
      }
    }
  }

  /// <summary>
  /// Runs a named task on its own thread; true when it ran to the end.
  /// </summary>
  public interface ITaskExecutor
  {
    bool ExecuteTask(string name, TaskCancelable cancelable, Action<IProgressIndicator> task);
  }
}
