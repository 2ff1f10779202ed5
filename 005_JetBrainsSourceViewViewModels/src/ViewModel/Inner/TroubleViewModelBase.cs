/*
 * Base for view models of pages whose source file could not be shown. It builds three commands
 * from the file name. One downloads the source when downloading is possible, one browses for the
 * file, and one searches a folder for it. Subclasses supply the download and the page refresh and
 * pass OnDownloadCompleted as the download callback.
 */
using System;
using System.Windows.Input;
using JetBrains.Application.UI.Commands;
using JetBrains.Common.Util;
using JetBrains.Common.Util.DataPipes;
using JetBrains.SourceView.SourceModel.FolderMapping;
using JetBrains.SourceView.ViewModels.ViewModel.Interface;
using JetBrains.SourceView.ViewModels.ViewModel.Interface.Inner;
using JetBrains.Util;

namespace JetBrains.SourceView.ViewModels.ViewModel.Inner
{
  public abstract class TroubleViewModelBase : ITroubleViewModel
  {
    private readonly ISourcePageUiActions myUIActions;

    public ICommandContainer DownloadSourceCommand { get; }

    public ICommand BrowseSourceCommand { get; }
    public ICommand SearchInFolderCommand { get; }

    public IDataProvider<bool> CanBeDownloaded { get; }

    public FileSystemPath FileName { get; }

    protected TroubleViewModelBase(FileSystemPath fileName, IDataProvider<bool> canBeDownloaded, ISourcePageUiActions uiActions)
    {
      myUIActions = uiActions;
      FileName = fileName;
      CanBeDownloaded = canBeDownloaded;

      // The download command is enabled only while canBeDownloaded is true, and it runs the
      // subclass's StartDownload.
      DownloadSourceCommand = canBeDownloaded.ToCommand(StartDownload);

      BrowseSourceCommand = new DelegateCommand(() =>
        {
          uiActions.BrowseFile(FileName);
          // Called on the instance, so a subclass's refresh runs after every browse, whether or
          // not a file was chosen.
          InvalidatePage();
        });

      SearchInFolderCommand = new DelegateCommand(() =>
        {
          // Unlike browsing, the page is refreshed only when the folder search reports success.
          if (uiActions.SearchInFolder(FileName))
            InvalidatePage();
        });
    }

    protected void OnDownloadCompleted(SourceDownloadResultWithLogs result)
    {
      // Only the two failure results show an error with the download log. Cached, downloaded and
      // no-query results pass silently, and any other value throws.
      switch (result.Result)
      {
      case GetSourceResult.NotInCache:
      case GetSourceResult.NotDownloaded:
        myUIActions.ShowDownloadSourceError(result.Result, result.DownloadLog);
        break;
      case GetSourceResult.AlreadyCached:
      case GetSourceResult.Downloaded:
      case GetSourceResult.NoSourceQuery:
        break;
      default: throw new ArgumentOutOfRangeException();
      }
    }

    public abstract void StartDownload();

    public abstract void InvalidatePage();
  }
}
