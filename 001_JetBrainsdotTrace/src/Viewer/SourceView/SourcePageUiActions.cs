/*
 * Supplies the source view's page actions and shows each message dialog as an error box.
 */
using JetBrains.Application;
using JetBrains.Application.Parts;
using JetBrains.Application.Threading;
using JetBrains.SourceView.SourceModel;
using JetBrains.SourceView.SourceModel.FolderMapping;
using JetBrains.SourceView.ViewModels.ShellComponents;
using JetBrains.Util;

namespace JetBrains.dotTrace.Viewer.SourceView
{
  /// <summary>
  /// The source pages' requests, answered with message boxes.
  /// </summary>
  [ShellComponent(Instantiation.DemandAnyThreadSafe)]
  public class SourcePageUiActions : SourcePageUiActionsBase
  {
    /// <summary>
    /// Passes all of its services straight to the base class.
    /// </summary>
    public SourcePageUiActions(IFolderMappingManager folderMappingManager, IShowDecompilerLicenceProvider showLicenceProvider,
      IFolderIndexer folderIndexer, IThreading threading)
      : base(folderMappingManager, showLicenceProvider, folderIndexer, threading)
    {
    }

    /// <summary>
    /// The detailed log, when not empty, follows the content after a blank line, and the title
    /// becomes the box caption.
    /// </summary>
    protected override void ShowMessageDialogCore(string title, string detailedLog, string dialogContent) =>
      MessageBox.ShowError(string.IsNullOrEmpty(detailedLog) ? dialogContent : dialogContent + "\n\n" + detailedLog, title);
  }
}
