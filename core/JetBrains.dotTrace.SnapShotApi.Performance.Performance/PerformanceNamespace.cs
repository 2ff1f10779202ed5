namespace JetBrains.dotTrace.SnapShotApi.Performance.Performance
{
  /// <summary>
  /// The kept files name this namespace and use nothing of it yet.
  /// </summary>
  internal static class PerformanceNamespace
  {
  }
}
