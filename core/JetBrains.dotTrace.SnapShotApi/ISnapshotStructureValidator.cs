/*
 * Exposes one flag telling whether a snapshot's structure passed validation.
 */
namespace JetBrains.dotTrace.SnapShotApi
{
  public interface ISnapshotStructureValidator
  {
    bool IsSnapshotValid { get; }
  }
}
