namespace JetBrains.DotTrace.Features.ApiForIdea.PlatformManagerActions
{
  /// <summary>
  /// The kept files name this namespace and use nothing of it yet.
  /// </summary>
  internal static class PlatformManagerActionsNamespace
  {
  }
}
