/*
 * Base implementation of the source page's user actions. PDB download, file browsing, folder
 * search, path substitution and licence display are forwarded to the folder mapping manager, the
 * folder indexer or the licence provider. Failure states that come back are turned into message
 * dialogs with fixed titles and texts. Derived classes only draw the dialog, and each dialog call
 * is routed through the dispatcher rather than run on the caller's thread. States that have no
 * message mapped throw ArgumentOutOfRangeException.
 */
using System;
using JetBrains.Application;
using JetBrains.Application.Threading;
using JetBrains.Metadata.Debug.Pdb;
using JetBrains.SourceView.SourceModel;
using JetBrains.SourceView.SourceModel.FolderMapping;
using JetBrains.SourceView.SourceModel.Pdb;
using JetBrains.SourceView.SourceModel.SourceViewManager;
using JetBrains.Threading;
using JetBrains.Util;

namespace JetBrains.SourceView.ViewModels.ShellComponents
{
  public abstract class SourcePageUiActionsBase : ISourcePageUiActions
  {
    private readonly IFolderMappingManager myFolderMappingManager;
    private readonly IFolderIndexer myFolderIndexer;
    private readonly IShowDecompilerLicenceProvider myShowLicenceProvider;

    /// <summary>
    /// Taken from threading at construction; it is the only part of threading kept.
    /// </summary>
    private readonly JetDispatcher myDispatcher;

    protected SourcePageUiActionsBase(IFolderMappingManager folderMappingManager, IShowDecompilerLicenceProvider showLicenceProvider, IFolderIndexer folderIndexer, IThreading threading)
    {
      if (threading == null) throw new ArgumentNullException("threading");

      myFolderMappingManager = folderMappingManager ?? throw new ArgumentNullException("folderMappingManager");
      myShowLicenceProvider = showLicenceProvider ?? throw new ArgumentNullException("showLicenceProvider");
      myFolderIndexer = folderIndexer ?? throw new ArgumentNullException("folderIndexer");

      myDispatcher = threading.Dispatcher;
    }

    /// <summary>
    /// Implemented by derived classes to display the dialog; it is reached only through
    /// ShowMessageDialog, on the dispatcher.
    /// </summary>
    protected abstract void ShowMessageDialogCore(string title, string detailedLog, string dialogContent);

    private void ShowMessageDialog(string title, string detailedLog, string dialogContent)
    {
      // The call goes through the dispatcher, so actions that fail on a background thread can
      // still raise a dialog.
      myDispatcher.BeginOrInvoke("SourcePageUiActionsBase", () => ShowMessageDialogCore(title, detailedLog, dialogContent));
    }

    /// <summary>
    /// Only three states carry a message. DownloadPdbFile calls this only on failure, so a failing
    /// state outside these three throws instead of showing a dialog.
    /// </summary>
    private void ShowPdbDownloadError(DownloadState downloaded, string detailedLog)
    {
      switch (downloaded)
      {
        case DownloadState.NoSourceToRepair:
          ShowMessageDialog("Download failed", detailedLog, "Downloaded PDB file has no information about the location of source file(s)");
          break;
        case DownloadState.PdbNotFound:
          ShowMessageDialog("Download failed", detailedLog, "Unable to find PDB file on symbol server(s)");
          break;
        case DownloadState.UserCanceled:
          ShowMessageDialog("Download failed", detailedLog, "Download has been canceled by user");
          break;
        default:
          throw new ArgumentOutOfRangeException("downloaded");
      }
    }

    /// <summary>
    /// SearchInFolder returns before calling this when the user cancelled, so from there only
    /// NothingFound and SearchingFailed produce a dialog.
    /// </summary>
    private void ShowSearchInFolderError(SearchInFolderState searchState, string detailedLog)
    {
      switch (searchState)
      {
        case SearchInFolderState.NothingFound:
          ShowMessageDialog("Search failed", detailedLog, "No files found");
          break;
        case SearchInFolderState.SearchingFailed:
          ShowMessageDialog("Search failed", detailedLog, "Unable to read folder contents");
          break;
        case SearchInFolderState.UserCanceled:
          ShowMessageDialog("Search failed", detailedLog, "Searching has been canceled by user");
          break;
        default:
          throw new ArgumentOutOfRangeException("searchState");
      }
    }

    /// <summary>
    /// Ok, UserCanceled and NewSubstitution show nothing. NothingFound and NotInCache share the "No
    /// files found" text, DownloadingFailed and NotDownloaded share "Unable to download", and any
    /// other value throws.
    /// </summary>
    public void ShowDownloadSourceError(GetSourceResult result, string detailedLog)
    {
      switch (result)
      {
        case GetSourceResult.Ok:
        case GetSourceResult.UserCanceled:
        case GetSourceResult.NewSubstitution:
          break;

        case GetSourceResult.NothingFound:
        case GetSourceResult.NotInCache:
          ShowMessageDialog("Download failed", detailedLog, "No files found");
          break;

        case GetSourceResult.DownloadingFailed:
        case GetSourceResult.NotDownloaded:
          ShowMessageDialog("Download failed", detailedLog, "Unable to download the file");
          break;

        default:
          throw new ArgumentOutOfRangeException("result", result, null);
      }
    }

    /// <summary>
    /// Returns false with no dialog when info is null, and true on success. Otherwise it shows the
    /// mapped error and returns false.
    /// </summary>
    public bool DownloadPdbFile(IDebugAssemblyInfo info)
    {
      if (info == null)
        return false;

      var downloadInfo = myFolderMappingManager.DownloadPdb(info);
      if (downloadInfo.Success)
        return true;
      ShowPdbDownloadError(downloadInfo.State, downloadInfo.DetailedLog);
      return false;
    }

    public void BrowseFile(FileSystemPath originalPdbFileName)
    {
      myFolderMappingManager.ProcessFindFileDialog(originalPdbFileName);
    }

    /// <summary>
    /// True on success. A user cancel returns false silently, and any other failure shows a dialog
    /// and then returns false.
    /// </summary>
    public bool SearchInFolder(FileSystemPath sourcePath)
    {
      var searchInfo = myFolderIndexer.ProcessSearchInFolderDialog(sourcePath);
      if (searchInfo.Success)
        return true;
      if (searchInfo.InFolderState == SearchInFolderState.UserCanceled)
        return false;
      ShowSearchInFolderError(searchInfo.InFolderState, searchInfo.DetailedLog);
      return false;
    }

    public void TurnOnDecompiler()
    {
      myFolderMappingManager.DecompileSources.SetValue(true);
    }

    /// <summary>
    /// Both paths are passed as full path strings, and SettingsChanged is called only after the
    /// substitution has been added.
    /// </summary>
    public void AddSubstitution(FileSystemPath source, FileSystemPath target)
    {
      myFolderMappingManager.AddSubstitution(source.FullPath, target.FullPath, true);
      myFolderMappingManager.SettingsChanged();
    }

    public void ShowDecompilerLicence()
    {
      myShowLicenceProvider.ShowLicence();
    }
  }
}
