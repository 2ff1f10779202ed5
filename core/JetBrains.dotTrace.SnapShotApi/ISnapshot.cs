using JetBrains.Application.Components;
using JetBrains.Util;

namespace JetBrains.dotTrace.SnapShotApi
{
  /// <summary>
  /// An opened snapshot and the container of its components.
  /// </summary>
  public interface ISnapshot
  {
    FileSystemPath IndexFile { get; }

    /// <summary>
    /// Where the snapshot was last saved; its index file until it is saved elsewhere.
    /// </summary>
    FileSystemPath LastSavedLocation { get; }

    ComponentContainer ComponentContainer { get; }

    /// <summary>
    /// Binds the snapshot to the place it was saved to.
    /// </summary>
    void LockWithMe(FileSystemPath savedLocation);
  }
}
