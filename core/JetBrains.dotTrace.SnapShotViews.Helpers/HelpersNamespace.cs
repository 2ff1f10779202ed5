namespace JetBrains.dotTrace.SnapShotViews.Helpers
{
  /// <summary>
  /// The kept files name this namespace and use nothing of it yet.
  /// </summary>
  internal static class HelpersNamespace
  {
  }
}
