namespace JetBrains.dotTrace.Features.BothSides
{
  /// <summary>
  /// The kept files name this namespace and use nothing of it yet.
  /// </summary>
  internal static class BothSidesNamespace
  {
  }
}
