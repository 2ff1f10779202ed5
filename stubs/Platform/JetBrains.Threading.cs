// Stand-in for the maker's task helpers.
using System.Threading.Tasks;
using JetBrains.Util.Logging;

namespace JetBrains.Threading
{
  public static class TaskEx
  {
    /// <summary>
    /// Lets the task run on without waiting; its failure is logged.
    /// </summary>
    public static void NoAwait(this Task task) =>
      task.ContinueWith(t => Logger.GetLogger("Task").Error(t.Exception), TaskContinuationOptions.OnlyOnFaulted);
  }
}
