namespace JetBrains.dotTrace.Common.Dal
{
  /// <summary>
  /// The kept files name this namespace and use nothing of it yet.
  /// </summary>
  internal static class DalNamespace
  {
  }
}
