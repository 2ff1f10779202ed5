namespace JetBrains.dotTrace.Features.BothSides.CaptureSnapshot
{
  /// <summary>
  /// The kept files name this namespace and use nothing of it yet.
  /// </summary>
  internal static class CaptureSnapshotNamespace
  {
  }
}
