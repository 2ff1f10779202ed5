/*
 * View model for a source page whose file is tied to a PDB problem. The base class builds the
 * download, browse and search commands from the file name and download flag of the problem source.
 * Downloads and page refreshes are handed to the source object and callback given at construction.
 */
using System;
using JetBrains.Application.UI.Commands;
using JetBrains.Common.Util.DataPipes;
using JetBrains.SourceView.SourceModel.FolderMapping;
using JetBrains.SourceView.SourceModel.SourceViewManager;
using JetBrains.SourceView.ViewModels.ViewModel.Interface.Inner;
using JetBrains.Util;

namespace JetBrains.SourceView.ViewModels.ViewModel.Inner
{
  internal class PdbTroubleActionViewModel : TroubleViewModelBase, IPdbTroubleActionViewModel
  {
    private readonly IPdbTroubleSourceCode myTroubleSourceCode;
    private readonly Action myInvalidatePage;

    public PdbTroubleActionViewModel(IPdbTroubleSourceCode troubleSourceCode,
                                  Action invalidatePage,
                                  ISourcePageUiActions uiActions)
      : base(troubleSourceCode.FileName, troubleSourceCode.CanBeDownload, uiActions)
    {
      myTroubleSourceCode = troubleSourceCode;
      myInvalidatePage = invalidatePage;
    }

    public string SourceFilePath
    {
      get { return myTroubleSourceCode.FileName.FullPath; }
    }

    public override void StartDownload()
    {
      // Passes the base handler, so a failed download result is shown to the user with its log.
      myTroubleSourceCode.StartDownload(OnDownloadCompleted);
    }

    public override void InvalidatePage()
    {
      myInvalidatePage.Invoke();
    }
  }
}
