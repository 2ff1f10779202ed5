/*
 * Fakes that the source view pages and tab manager under test call into. Host implements the
 * folder mapping, indexer, licence, debug-info and fonts interfaces at once, and records each
 * dialog call as a string in Log; its PdbDownload and Search fields decide what the download and
 * folder-search dialogs report. TabManager wires the real tab manager base to Host, to a UiActions
 * that logs message-dialog text into the same Log, and to one shared Viewer that records every
 * ShowText call. The page classes hold fixed paths, and their own Log records invalidations and
 * queued downloads.
 */
using System;
using System.Collections.Generic;
using JetBrains.Application.Threading;
using JetBrains.Application.UI.Components.Fonts;
using JetBrains.Common.DevenvGateway.Interface;
using JetBrains.Common.Util.DataPipes;
using JetBrains.DataFlow;
using JetBrains.Lifetimes;
using JetBrains.Metadata.Debug.Pdb;
using JetBrains.SourceView.SourceModel;
using JetBrains.SourceView.SourceModel.FolderMapping;
using JetBrains.SourceView.SourceModel.Pdb;
using JetBrains.SourceView.SourceModel.SourceViewManager;
using JetBrains.SourceView.SourceServices.Interface;
using JetBrains.SourceView.SourceServices.Interface.TextEditor;
using JetBrains.SourceView.ViewModels;
using JetBrains.SourceView.ViewModels.ShellComponents;
using JetBrains.Threading.ThreadManager;
using JetBrains.Util;
using JetBrains.Util.Logging;
using JetBrains.Util.RichText;

namespace Tests.SourceView
{
  /// <summary>
  /// What the source pages asked of the folder mapping, the indexer, the licence and the dialogs.
  /// </summary>
  internal sealed class Host : IFolderMappingManager, IFolderIndexer, IShowDecompilerLicenceProvider, IDebugAssemblyInfo, IFontsManager
  {
    /// <summary>
    /// One list shared by Host and UiActions, so tests can compare the exact order of dialogs and
    /// messages.
    /// </summary>
    public readonly List<string> Log = new List<string>();
    /// <summary>
    /// Tests reassign these two fields before running a command to pick the outcome the dialog
    /// reports.
    /// </summary>
    public DownloadState PdbDownload = DownloadState.Ok;
    public SearchInFolderState Search = SearchInFolderState.Found;

    public IProperty<bool> DownloadSources { get; } = new Property<bool>("download");
    public IProperty<bool> DecompileSources { get; } = new Property<bool>("decompile");
    public IProperty<JetFont> DefaultCodeFont { get; } = new Property<JetFont>("font");
    public PdbDownloadResult DownloadPdb(IDebugAssemblyInfo info) => new PdbDownloadResult(PdbDownload, "log");
    /// <summary>
    /// Only the file name is logged; for example, "/build/App.pdb" becomes "find App.pdb".
    /// </summary>
    public void ProcessFindFileDialog(FileSystemPath originalFileName) => Log.Add("find " + originalFileName.Name);
    public void AddSubstitution(string source, string target, bool enabled) => Log.Add("map " + source + " " + target);
    public void SettingsChanged() => Log.Add("settings");
    /// <summary>
    /// Each result carries the text "log" with the state held in Search.
    /// </summary>
    public SearchInFolderResult ProcessSearchInFolderDialog(FileSystemPath sourcePath) => new SearchInFolderResult(Search, "log");
    public void ShowLicence() => Log.Add("licence");
    public bool HasSignature() => true;
    public IDataProvider<JetBrains.Common.Util.TVoid> ModelUpdated => null;
    public event EventHandler OnSettingsChanged;
  }

  internal sealed class UiActions : SourcePageUiActionsBase
  {
    private readonly Host myHost;

    /// <summary>
    /// Host is passed three times because it fills three of the base constructor's roles.
    /// </summary>
    public UiActions(Host host) : base(host, host, host, new JetThreading()) { myHost = host; }

    /// <summary>
    /// Title and detailed log are dropped, so only the dialog text, such as "No files found",
    /// reaches Host.Log.
    /// </summary>
    protected override void ShowMessageDialogCore(string title, string detailedLog, string dialogContent) => myHost.Log.Add(dialogContent);
  }

  internal sealed class Viewer : ISourceViewerControl
  {
    public readonly List<(ISourceCodeFile, bool)> Shown = new List<(ISourceCodeFile, bool)>();
    public bool HighlightStatements { get; set; }
    public void ShowText(ISourceCodeFile state, IList<IMethodIlInstruction> methodInstructions, FunctionSignatureInfo funcSig, bool showIlCode) =>
      Shown.Add((state, showIlCode));
    public object Control => null;
    public event EventHandler<EventArgs<LayoutProcessCodeWarning>> DisplayWarningCallback;
    public int EditorLine => 7;
    public int EditorCharacter => 3;
    public void Dispose() { }
  }

  internal sealed class TabManager : SourceViewTabManagerBase
  {
    /// <summary>
    /// One control for the manager's whole life: CreateSourceViewControl returns it each time, so
    /// every tab's ShowText calls land in the same Shown list.
    /// </summary>
    public readonly Viewer Viewer = new Viewer();

    /// <summary>
    /// Without a gateway, a new DevenvGateway is built, so only tests that pass one control which
    /// IDE instances exist.
    /// </summary>
    public TabManager(Lifetime lifetime, Host host, IDevenvGateway gateway = null)
      : base(lifetime, new SourceService(), new UiActions(host), host,
        new OpenInVisualStudioComponent(lifetime, Logger.GetLogger("vs"), gateway ?? new DevenvGateway(), new StaExecutor(new JetThreading())))
    {
    }

    /// <summary>
    /// Exposes the base class's protected component so a data context can hand it to the Visual
    /// Studio action handler.
    /// </summary>
    public OpenInVisualStudioComponent OpenInVisualStudio => myOpenInVisualStudioComponent;

    protected override ISourceViewerControl CreateSourceViewControl(Lifetime lifetime) => Viewer;

    /// <summary>
    /// Adds the page, selects it and gives its view model.
    /// </summary>
    public T Open<T>(ISourcePage page)
    {
      // The page is added with an eternal lifetime, so it is never removed. The cast throws
      // InvalidCastException if the selected tab's view model does not implement T.
      AddPage(Lifetime.Eternal, page);
      SelectPage(page);
      return (T) SelectedTab.Content;
    }
  }

  /// <summary>
  /// Shared base giving every trouble page its own Log, separate from Host.Log.
  /// </summary>
  internal abstract class Page
  {
    public readonly List<string> Log = new List<string>();
    public void InvalidatePage() => Log.Add("invalidate");
  }

  internal sealed class PdbErrorPage : Page, IPdbErrorSourcePage
  {
    public PdbErrorState State { get; set; }
    /// <summary>
    /// Fixed paths whose file names appear in messages, such as "PDB file App.pdb is not found" and
    /// "find App.pdb".
    /// </summary>
    public FileSystemPath OriginalPdbFileName { get; } = FileSystemPath.Parse("/build/App.pdb");
    public FileSystemPath LocalPdbFileName { get; } = FileSystemPath.Parse("/cache/App.pdb");
    /// <summary>
    /// Empty by default, which leaves the page with no symbol server to describe.
    /// </summary>
    public IEnumerable<string> DownloadUrls { get; set; } = new string[0];
    public IDebugAssemblyInfo ModuleInfo { get; set; }
  }

  internal sealed class DownloadPage : Page, IDownloadTroublePage
  {
    public DownloadTroubleState State { get; set; }
    public FileSystemPath FileName { get; } = FileSystemPath.Parse("/build/C.cs");
    public FileSystemPath SourceFileName { get; } = FileSystemPath.Parse("/cache/C.cs");
    public void AddToDownloadQueue() => Log.Add("queue");
  }

  internal sealed class DecompilerPage : Page, IDecompilerTroubleSourcePage
  {
    public DecompileTroubleState State { get; set; }
    public FileSystemPath ModulePath { get; } = FileSystemPath.Parse("/app/Lib.dll");
  }

  internal sealed class PdbTroublePage : Page, IPdbTroubleSourcePage
  {
    public IList<IPdbTroubleSourceCode> TroubleSourceCodes { get; } = new List<IPdbTroubleSourceCode>();
    public bool HasLockedFiles { get; set; }
  }

  internal sealed class MissingSource : IPdbTroubleSourceCode
  {
    /// <summary>
    /// Set by the test. StartDownload completes synchronously on the caller's thread with this
    /// result and the text "log".
    /// </summary>
    public GetSourceResult Result;
    public FileSystemPath FileName { get; set; }
    public IDataProvider<bool> CanBeDownload { get; set; } = DataProviders.True;
    public void StartDownload(Action<SourceDownloadResultWithLogs> onCompleted) => onCompleted(new SourceDownloadResultWithLogs(Result, "log"));
  }

  internal sealed class SourcePage : IShowPdbSourcePage
  {
    public ISourceCodeFile Source { get; set; }
    public IList<IMethodIlInstruction> MethodInstructions { get; set; }
    public FunctionSignatureInfo FuncSig { get; } = new FunctionSignatureInfo("M");
    /// <summary>
    /// Reads through Source, so it throws NullReferenceException while Source is unset.
    /// </summary>
    public FileSystemPath SourceFileName => Source.LocalFileName;
  }
}
