namespace JetBrains.DotTrace.Features.ApiForIdea.Sdk.Actions.TreeView.CallStack
{
  /// <summary>
  /// The kept files name this namespace and use nothing of it yet.
  /// </summary>
  internal static class CallStackNamespace
  {
  }
}
