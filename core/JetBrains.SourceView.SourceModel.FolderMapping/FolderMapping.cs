using System;
using System.Collections.Generic;
using JetBrains.Common.Util;
using JetBrains.Common.Util.DataPipes;
using JetBrains.DataFlow;
using JetBrains.Metadata.Debug.Pdb;
using JetBrains.SourceView.SourceModel.Pdb;
using JetBrains.Util;

namespace JetBrains.SourceView.SourceModel.FolderMapping
{
  /// <summary>
  /// What fetching a source file gave.
  /// </summary>
  public enum GetSourceResult
  {
    Ok,
    UserCanceled,
    NewSubstitution,
    NothingFound,
    DownloadingFailed,
    NotInCache,
    NotDownloaded,
    AlreadyCached,
    Downloaded,
    NoSourceQuery
  }

  public sealed class SourceDownloadResultWithLogs
  {
    public SourceDownloadResultWithLogs(GetSourceResult result, string downloadLog)
    {
      Result = result;
      DownloadLog = downloadLog;
    }

    public GetSourceResult Result { get; }
    public string DownloadLog { get; }
  }

  public enum SearchInFolderState
  {
    Found,
    NothingFound,
    SearchingFailed,
    UserCanceled
  }

  public sealed class SearchInFolderResult
  {
    public SearchInFolderResult(SearchInFolderState state, string detailedLog)
    {
      InFolderState = state;
      DetailedLog = detailedLog;
    }

    public bool Success => InFolderState == SearchInFolderState.Found;
    public SearchInFolderState InFolderState { get; }
    public string DetailedLog { get; }
  }

  /// <summary>
  /// Finds source files under a folder the user picks.
  /// </summary>
  public interface IFolderIndexer
  {
    SearchInFolderResult ProcessSearchInFolderDialog(FileSystemPath sourcePath);

    /// <summary>
    /// Gives a value each time the index of source files has been rebuilt.
    /// </summary>
    IDataProvider<TVoid> ModelUpdated { get; }
  }

  /// <summary>
  /// Where sources and symbol files are looked for: path substitutions, downloads, the decompiler.
  /// </summary>
  public interface IFolderMappingManager
  {
    IProperty<bool> DownloadSources { get; }
    IProperty<bool> DecompileSources { get; }
    PdbDownloadResult DownloadPdb(IDebugAssemblyInfo info);
    void ProcessFindFileDialog(FileSystemPath originalFileName);
    void AddSubstitution(string source, string target, bool enabled);
    void SettingsChanged();
    event EventHandler OnSettingsChanged;
  }

  /// <summary>
  /// The symbol-server settings, each a property that tells its changes.
  /// </summary>
  public interface IFolderMappingManagerNotifyOnChange
  {
    IProperty<string> CustomSourceServer { get; }
    IProperty<bool> DownloadSources { get; }
    IProperty<SourceSymbolServerType> SelectedProvider { get; }
    IEnumerable<string> NtSymbolPathSourceServers { get; }
  }
}
