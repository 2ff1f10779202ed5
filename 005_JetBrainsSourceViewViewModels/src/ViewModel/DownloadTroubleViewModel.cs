/*
 * Shows the progress or outcome of a source file download in a tab, and forwards download requests
 * to the page. Init runs once and maps the page's download state to a title, a body holding the
 * file's full path and an IsDownloading flag. It then raises change notifications. StartDownload
 * and InvalidatePage override the base class by calling straight through to the page.
 */
#pragma warning disable 1591
// ReSharper disable InconsistentNaming
namespace JetBrains.SourceView.ViewModels.ViewModel
{
  using System.ComponentModel;
  using Interface;
  using SourceModel.SourceViewManager;
  using Common.Util;
  using ViewModels.ViewModel.Inner;
  using JetBrains.Common.Util.DataPipes;
  using System.Windows.Input;

  public class DownloadTroubleViewModel :
    TroubleViewModelBase,
    IDownloadTroubleViewModel,
    INotifyPropertyChanged
  {
    private readonly IDownloadTroublePage myDownloadPage;
    private string myTitle;
    private string myContent;
    private bool myIsDownloading;

    private const string
      DownloadTroublePage_Title_Downloading =
        "Downloading...";

    private const string
      DownloadTroublePage_Body_Downloading =
        "{0}";

    private const string
      DownloadTroublePage_Title_Cancelled =
        "Download has been canceled";

    private const string
      DownloadTroublePage_Body_Cancelled =
        "{0}";

    private const string
      DownloadTroublePage_Title_NotFound =
        "File was not found on source server";

    private const string
      DownloadTroublePage_Body_NotFound =
        "{0}";

    private const string
      DownloadTroublePage_Title_Error =
        "Error occurred during the download";

    private const string
      DownloadTroublePage_Body_Error =
        "{0}";
    
    /// <summary>
    /// The base class receives the page's FileName, DataProviders.True and the UI actions.
    /// </summary>
    public DownloadTroubleViewModel(IDownloadTroublePage downloadPage, ISourcePageUiActions uiActions) : base(downloadPage.FileName, DataProviders.True, uiActions)
    {
      myDownloadPage = downloadPage;
    }

    public void Init()
    {
      // Texts are filled only once; later calls, such as the one made on each tab selection,
      // return here.
      if (myTitle != null || myContent != null)
        return;
      var fullPath = myDownloadPage.SourceFileName.FullPath;
      var fileName = myDownloadPage.SourceFileName.Name;
      switch (myDownloadPage.State)
      {
        // Ready, waiting and downloading all count as downloading, so these three states look the
        // same in the tab.
        case DownloadTroubleState.ReadyToDownload:
        case DownloadTroubleState.Waiting:
        case DownloadTroubleState.Downloading:
          // The title templates have no placeholder, so the file name argument leaves them
          // unchanged. The body template {0} becomes just the full path.
          myTitle = string.Format(DownloadTroublePage_Title_Downloading, fileName);
          myContent = string.Format(DownloadTroublePage_Body_Downloading, fullPath);
          myIsDownloading = true;
          break;

        case DownloadTroubleState.Cancelled:
          myTitle = string.Format(DownloadTroublePage_Title_Cancelled, fileName);
          myContent = string.Format(DownloadTroublePage_Body_Cancelled, fullPath);
          myIsDownloading = false;
          break;

        case DownloadTroubleState.NotFound:
          myTitle = string.Format(DownloadTroublePage_Title_NotFound, fileName);
          myContent = string.Format(DownloadTroublePage_Body_NotFound , fullPath);
          myIsDownloading = false;
          break;

        case DownloadTroubleState.Error:
          myTitle = string.Format(DownloadTroublePage_Title_Error, fileName);
          myContent = string.Format(DownloadTroublePage_Body_Error, fullPath);
          myIsDownloading = false;
          break;
        default:
          // An unlisted state throws before any field is set, so a later Init starts over.
          throw new System.ArgumentOutOfRangeException();
      }
      
      PropertyChanged.Raise(this, () => Title);
      PropertyChanged.Raise(this, () => Content);
      PropertyChanged.Raise(this, () => IsDownloading);
    }

    public event PropertyChangedEventHandler PropertyChanged;
    public string Title => myTitle;
    public string Content => myContent;
    public bool IsDownloading => myIsDownloading;
    public ICommand DownloadSourceCommand { get; }

    public override void StartDownload()
    {
      // Only queues the page for download; this view model's texts stay as Init left them.
      myDownloadPage.AddToDownloadQueue();
    }

    public override void InvalidatePage()
    {
      myDownloadPage.InvalidatePage();
    }
  } // DownloadTroubleViewModel
}
