namespace JetBrains.Common.SnapshotManagement.Statistics
{
  /// <summary>
  /// Why a snapshot is opened in a viewer.
  /// </summary>
  public enum SnapshotOpenReason
  {
    AbAfterProfiling,
    ViewerOpenDialog
  }
}
