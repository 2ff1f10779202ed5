using JetBrains.Application.DataContext;
using JetBrains.dotTrace.SnapShotApi.Performance;

namespace JetBrains.DotTrace.Features.TestRunner
{
  public static class DotTraceDataContextEx
  {
    /// <summary>
    /// The component of the opened snapshot's container, which falls back to the shell's.
    /// </summary>
    public static T GetDotTraceComponent<T>(this IDataContext context) where T : class =>
      context.GetData(DataConstants.Snapshot)?.ComponentContainer.GetComponent<T>() ?? context.GetComponent<T>();
  }
}
