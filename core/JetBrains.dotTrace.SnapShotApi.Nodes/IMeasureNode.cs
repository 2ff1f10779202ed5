/*
 * Exposes a call tree node's total time in microseconds and its call count.
 */
namespace JetBrains.dotTrace.SnapShotApi.Nodes
{
  public interface IMeasureNode
  {
    long TimeMicroseconds { get; }
    int Calls { get; }
  }
}
