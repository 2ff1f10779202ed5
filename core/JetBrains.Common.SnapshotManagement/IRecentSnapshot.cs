using JetBrains.DataFlow;
using JetBrains.Util;

namespace JetBrains.Common.SnapshotManagement
{
  /// <summary>
  /// An entry of the recent snapshots: where the snapshot is and whether it is a temporary one
  /// that nobody saved yet.
  /// </summary>
  public interface IRecentSnapshot
  {
    IProperty<FileSystemPath> IndexFilePath { get; }
    IProperty<bool> IsTemporary { get; }

    /// <summary>
    /// The file name a save dialog suggests.
    /// </summary>
    string CreateExportFileName();
  }
}
