/*
 * Answers whether another running viewer publishes the given snapshot path.
 */
using System.Linq;
using JetBrains.Util;

namespace JetBrains.Common.Util.Shell.ViewerHelpers
{
  public static class RemoteInstancesManagerEx
  {
    /// <summary>
    /// The property whose value is compared with the index file's FullPath by exact string
    /// equality.
    /// </summary>
    public const string SnapshotFullPath = "SnapshotFullPath";

    /// <summary>
    /// Another running viewer shows the snapshot.
    /// </summary>
    public static bool SnapshotAlreadyOpened(IRemoteInstanceManager manager, FileSystemPath indexFile) =>
      manager.OtherInstances.Any(i => i.TryGetProperty(SnapshotFullPath) == indexFile.FullPath);
  }
}
