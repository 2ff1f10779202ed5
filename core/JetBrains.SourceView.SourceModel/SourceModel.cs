using JetBrains.Application.DataContext;
using JetBrains.Util;

namespace JetBrains.SourceView.SourceModel
{
  /// <summary>
  /// Where a shown function sits in its file, for opening it elsewhere.
  /// </summary>
  public interface IFunctionFilenameProvider
  {
    FileSystemPath FileName { get; }
    int Line { get; }
    int Column { get; }
  }

  public static class DataConstants
  {
    public static readonly DataConstant<IFunctionFilenameProvider> FunctionFilenameProvider =
      new DataConstant<IFunctionFilenameProvider>("FunctionFilenameProvider");
  }

  /// <summary>
  /// Why the shown source may not match what was profiled.
  /// </summary>
  public enum SourceSuspiciousStatus
  {
    OK,
    SourceIsSuspicious_OriginalPdbIsNotActual,
    SourceIsSuspicious_Pdb2SourceFileTimeMismatch,
    SourceIsSuspicious_SnapshotTimeUnknown,
    SourceIsSuspicious_Snapshot2SourceFileTimeMismatch,
    SourceCodeIsBinary,
    SnapshotAndSourceIsMismatch,
    ExtractInjectInfoProblem,
    ChecksumsMismatch
  }

  /// <summary>
  /// Kinds of tree node that have no source.
  /// </summary>
  public enum TreeNodeType
  {
    NoCode,
    Thread,
    Unamanged,
    NodeIsHeterogenious,
    NoModule
  }

  public enum SourceSymbolServerType
  {
    None,
    Official,
    Custom
  }

  /// <summary>
  /// Shows what the user needs to know about downloading sources from outside servers.
  /// </summary>
  public interface IExternalSourcesSupportInfo
  {
    void Show();
  }

  public interface IShowDecompilerLicenceProvider
  {
    void ShowLicence();
  }
}

namespace JetBrains.SourceView.SourceModel
{
  /// <summary>
  /// The dialogs the source model asks the UI for.
  /// </summary>
  public interface ISourceViewUiManager
  {
    /// <summary>
    /// The path the user chose for a file, or null.
    /// </summary>
    string AskNewFileLocation(FileSystemPath name);
    FileSystemPath AskRootFolderToSearchIn(FileSystemPath preselectedFolder);
  }
}
