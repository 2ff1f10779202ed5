/*
 * Trouble actions: a download command container plus commands to browse for source and to search
 * in a folder.
 */
using System.Windows.Input;
using JetBrains.Common.Util;

namespace JetBrains.SourceView.ViewModels.ViewModel.Interface
{
  public interface ITroubleViewModel
  {
      ICommandContainer  DownloadSourceCommand { get; }
      
      ICommand BrowseSourceCommand { get; }
      
      ICommand SearchInFolderCommand { get; }
  }
}
