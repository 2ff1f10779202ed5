namespace JetBrains.Common.Util.Shell.ViewerHelpers
{
  /// <summary>
  /// What another viewer publishes about its snapshot; null when it publishes none.
  /// </summary>
  public static class DotTraceRemoteInstanceHelper
  {
    public static string GetRemoteSnapshotName(RemoteInstance instance) => instance.TryGetProperty("Snapshot");

    public static string GetRemoteSnapshotType(RemoteInstance instance) => instance.TryGetProperty("SnapshotType");
  }
}
