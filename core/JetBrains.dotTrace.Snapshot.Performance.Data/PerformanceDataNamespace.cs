namespace JetBrains.dotTrace.Snapshot.Performance.Data
{
  /// <summary>
  /// The kept files name this namespace and use nothing of it yet.
  /// </summary>
  internal static class PerformanceDataNamespace
  {
  }
}
