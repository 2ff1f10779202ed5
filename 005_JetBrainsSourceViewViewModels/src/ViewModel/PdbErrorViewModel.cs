/*
 * Turns a PDB error page's state into a title, body text and two actions for supplying a missing
 * or unusable PDB. Init reads the page's paths and error state and picks one of four message
 * pairs. It then joins the page's download URLs into a button description, raises change
 * notifications and creates the download and browse commands. Until Init runs, Title, Content and
 * both commands are null. Both commands invalidate the page afterwards; download does so only on
 * success.
 */
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Linq.Expressions;
using System.Text;
using System.Windows.Input;
using JetBrains.Annotations;
using JetBrains.Application.UI.UIAutomation;
using JetBrains.Common.Util;
using JetBrains.Common.Util.ViewModel.Commands;
using JetBrains.Metadata.Debug.Pdb;
using JetBrains.Util;
using JetBrains.SourceView.SourceModel.SourceViewManager;
using JetBrains.SourceView.ViewModels.ViewModel.Interface;
using JetBrains.Util.Logging;

namespace JetBrains.SourceView.ViewModels.ViewModel
{
  public class PdbErrorViewModel : IPdbErrorViewModel, INotifyPropertyChanged
  {
    private const string PdbErrorSourcePage_Title_NoDebugData = "No debug info for assembly";
    private const string PdbErrorSourcePage_Body_NoDebugData = "The assembly was compiled without debug info";

    private const string PdbErrorSourcePage_Title_FileNotFound = "PDB file {0} is not found";
    private const string PdbErrorSourcePage_Body_FileNotFound = "Original PDB path for the absent file: {0}";

    private const string PdbErrorSourcePage_Title_CannotRead = "PDB file {0} is outdated, broken or locked";
    private const string PdbErrorSourcePage_Body_CannotRead = "PDB file is outdated, corrupted or incomplete" +
      "\nOriginal pdb file path: {0}\nLocal pdb file path: {1}";

    private const string PdbErrorSourcePage_Title_NoSources = "PDB file {0} has no information for selected node";
    private const string PdbErrorSourcePage_Body_NoSources = "PDB file is outdated" +
      " or the selected node is a method generated automatically by the compiler" +
      "\nOriginal pdb file path: {0}\nLocal pdb file path: {1}";

    private const string PdbErrorSourcePage_BrowseFileButtonDesctription = "(locally)";
    private const string PdbErrorSourcePage_DownloadButtonDesctription = "(from specified symbol server(s):\n{0})";

    private readonly IPdbErrorSourcePage        myPdbErrorPage;
    private readonly ISourcePageUiActions       myUIActions;

    private string   myTitle;
    private string   myContent;
    private string   myDownloadDescription;
    private bool     myCanBeDownloaded;
    [UsedImplicitly]
    private bool     myHasDebugInfo;

    public event PropertyChangedEventHandler PropertyChanged;

    public PdbErrorViewModel(IPdbErrorSourcePage pdbErrorPage, ISourcePageUiActions uiActions)
    {
      myPdbErrorPage = pdbErrorPage;
      myUIActions = uiActions;
    }

    public void Init()
    {
      // Init does its work at most once. After a title or body is set, later calls return early
      // and keep the commands from the first call.
      if (myTitle != null || myContent != null)
        return;

      // An absent file name gives a null path. string.Format renders a null argument as empty
      // text, so the messages still format.
      string pdbOriginalPath = 
        myPdbErrorPage.OriginalPdbFileName == null ? null : myPdbErrorPage.OriginalPdbFileName.FullPath;

      string pdbLocalPath =
        myPdbErrorPage.LocalPdbFileName == null ? null : myPdbErrorPage.LocalPdbFileName.FullPath;

      // The title shows only the local file's name, not the original's.
      string pdbFileName =
        myPdbErrorPage.LocalPdbFileName == null ? null : myPdbErrorPage.LocalPdbFileName.Name;
      // CmArg is the only state that clears this flag.
      myHasDebugInfo = true;

      // Each listed state maps to one of four title and body pairs. Any other state throws
      // ArgumentOutOfRangeException before the title or body is set, so a later Init call runs
      // again.
      switch (myPdbErrorPage.State)
      {
        case PdbErrorState.CmArg:
          myTitle = PdbErrorSourcePage_Title_NoDebugData;
          myContent = PdbErrorSourcePage_Body_NoDebugData;
          myHasDebugInfo = false;
          break;
        case PdbErrorState.CmPdbFileNotFound:
        case PdbErrorState.PdbSymbolsNotFound:
        case PdbErrorState.DownloadError:
          myTitle = string.Format(PdbErrorSourcePage_Title_FileNotFound, pdbFileName);
          myContent = string.Format(PdbErrorSourcePage_Body_FileNotFound, pdbOriginalPath, pdbLocalPath);
          break;
        case PdbErrorState.CmPdbCantOpenFile:
        case PdbErrorState.NotTrusted:
          myTitle = string.Format(PdbErrorSourcePage_Title_CannotRead, pdbFileName);
          myContent = string.Format(PdbErrorSourcePage_Body_CannotRead, pdbOriginalPath, pdbLocalPath);
          break;
        case PdbErrorState.CmAddrNotFound:
        case PdbErrorState.CmOffsetIlNotFound:
        case PdbErrorState.PdbNoSourceInfo:
        case PdbErrorState.PrivateSymbols:
          myTitle = string.Format(PdbErrorSourcePage_Title_NoSources, pdbFileName);
          myContent = string.Format(PdbErrorSourcePage_Body_NoSources, pdbOriginalPath, pdbLocalPath);
          break;
        default:
          throw new ArgumentOutOfRangeException();
      }

      // Created lazily, so it stays null when no usable URL exists, which leaves download
      // unavailable.
      StringBuilder urlsBuilder = null;

      // Null and whitespace-only entries are skipped; kept URLs are trimmed and joined with
      // newlines. For example, " a ", null, "" and "b" give a and b on two lines.
      foreach (var url in myPdbErrorPage.DownloadUrls)
      {
        if (url == null)
          continue;

        var trimmedUrl = url.Trim();

        if (string.IsNullOrEmpty(trimmedUrl))
          continue;

        if (urlsBuilder == null)
          urlsBuilder = new StringBuilder(trimmedUrl);
        else
        {
          urlsBuilder.Append("\n");
          urlsBuilder.Append(trimmedUrl);
        }
      }

      // Download is offered only when at least one URL remains and the module info reports a
      // signature. Otherwise myCanBeDownloaded stays false and the description stays null.
      if (urlsBuilder != null)
      {
        myDownloadDescription = string.Format(PdbErrorSourcePage_DownloadButtonDesctription, urlsBuilder);
        myCanBeDownloaded = myPdbErrorPage.ModuleInfo.HasSignature();
      }

      // Notifications go out after every field is set, so bindings read the final values.
      PropertyChanged.Raise(this, () => Title);
      PropertyChanged.Raise(this, () => Content);
      PropertyChanged.Raise(this, () => CanBeDownloaded);
      PropertyChanged.Raise(this, () => LocalDescription);
      PropertyChanged.Raise(this, () => DownloadDescription);

      // The can-execute check reads myCanBeDownloaded, which is fixed above. The page is
      // invalidated only when DownloadPdbFile returns true.
      DownloadPdbCommand = new DelegateCommand(
        () =>
        {
          if (myUIActions.DownloadPdbFile(AssemblyInfo))
            InvalidatePage();
        },
        () => myCanBeDownloaded);

      // Browsing starts from the original PDB path and always invalidates the page afterwards,
      // whatever the outcome.
      BrowsePdbCommand = new DelegateCommand(
        () =>
        {
          myUIActions.BrowseFile(OriginalPdbFileName);
          InvalidatePage();
        });
    }

    public bool CanBeDownloaded
    {
      get { return myCanBeDownloaded; }
    }

    public bool HasDebugInfo
    {
      get { return myHasDebugInfo; }
    }

    public string LocalDescription
    {
      get { return PdbErrorSourcePage_BrowseFileButtonDesctription; }
    }

    public string DownloadDescription
    {
      get { return myDownloadDescription; }
    }

    public string Title
    {
      get { return myTitle; }
    }

    public string Content
    {
      get { return myContent; }
    }

    public ICommand BrowsePdbCommand { get; private set; }
    public ICommand DownloadPdbCommand { get; private set; }

    public FileSystemPath OriginalPdbFileName
    {
      get { return myPdbErrorPage.OriginalPdbFileName; }
    }

    public IDebugAssemblyInfo AssemblyInfo
    {
      get { return myPdbErrorPage.ModuleInfo; }
    }

    public void InvalidatePage()
    {
      myPdbErrorPage.InvalidatePage();
    }
  }
}
