using System;
using System.Collections.Generic;
using JetBrains.Common.Util.DataPipes;
using JetBrains.Metadata.Debug.Pdb;
using JetBrains.SourceView.SourceModel.FolderMapping;
using JetBrains.SourceView.SourceServices.Interface;
using JetBrains.Util;

namespace JetBrains.SourceView.SourceModel.SourceViewManager
{
  /// <summary>
  /// One tab of the source view: a source to show or the reason it cannot be shown.
  /// </summary>
  public interface ISourcePage
  {
  }

  public interface IHasSourceFilePage
  {
    FileSystemPath SourceFileName { get; }
  }

  public interface IShowSourcePage : ISourcePage
  {
    ISourceCodeFile Source { get; }
    IList<IMethodIlInstruction> MethodInstructions { get; }
    FunctionSignatureInfo FuncSig { get; }
  }

  public interface IShowPdbSourcePage : IShowSourcePage, IHasSourceFilePage
  {
  }

  public interface IShowDecompileSourcePage : IShowSourcePage
  {
  }

  public interface IShowPdbCandidatesSourcePage : IShowSourcePage
  {
    IReadOnlyList<ISourceCodeFile> AllSources { get; }
  }

  /// <summary>
  /// A source file the symbol file names that was not found locally.
  /// </summary>
  public interface IPdbTroubleSourceCode
  {
    FileSystemPath FileName { get; }
    IDataProvider<bool> CanBeDownload { get; }
    void StartDownload(Action<SourceDownloadResultWithLogs> onCompleted);
  }

  /// <summary>
  /// The symbol file was found, its source files were not (or could not be read).
  /// </summary>
  public interface IPdbTroubleSourcePage : ISourcePage
  {
    IList<IPdbTroubleSourceCode> TroubleSourceCodes { get; }
    bool HasLockedFiles { get; }
    void InvalidatePage();
  }

  public enum DecompileTroubleState
  {
    DecompileOff,
    NoModule,
    NativeModule,
    VersionMismatch,
    InvalidMvid,
    DecompileError
  }

  public interface IDecompilerTroubleSourcePage : ISourcePage
  {
    DecompileTroubleState State { get; }
    FileSystemPath ModulePath { get; }
    void InvalidatePage();
  }

  public enum PdbErrorState
  {
    PrivateSymbols,
    PdbSymbolsNotFound,
    NotTrusted,
    DownloadError,
    PdbNoSourceInfo,
    CmArg,
    CmPdbFileNotFound,
    CmPdbCantOpenFile,
    CmAddrNotFound,
    CmOffsetIlNotFound
  }

  public interface IPdbErrorSourcePage : ISourcePage
  {
    PdbErrorState State { get; }
    FileSystemPath OriginalPdbFileName { get; }
    FileSystemPath LocalPdbFileName { get; }
    IEnumerable<string> DownloadUrls { get; }
    IDebugAssemblyInfo ModuleInfo { get; }
    void InvalidatePage();
  }

  public enum DownloadTroubleState
  {
    ReadyToDownload,
    Waiting,
    Downloading,
    Cancelled,
    NotFound,
    Error
  }

  /// <summary>
  /// A source file that is to come from a source server.
  /// </summary>
  public interface IDownloadTroublePage : ISourcePage
  {
    DownloadTroubleState State { get; }
    FileSystemPath FileName { get; }
    FileSystemPath SourceFileName { get; }
    void AddToDownloadQueue();
    void InvalidatePage();
  }
}
