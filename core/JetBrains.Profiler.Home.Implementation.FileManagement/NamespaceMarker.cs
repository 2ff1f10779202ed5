namespace JetBrains.Profiler.Home.Implementation.FileManagement
{
  /// <summary>
  /// The home screens' views name this namespace and use none of its types yet.
  /// </summary>
  internal static class NamespaceMarker
  {
  }
}
