/*
 * Page view model for a download problem, with a title, content text and whether a download is in
 * progress.
 */
using JetBrains.SourceView.ViewModels.ViewModel.Interface.Core;

namespace JetBrains.SourceView.ViewModels.ViewModel.Interface
{
  public interface IDownloadTroubleViewModel : IPageViewModelBase, ITroubleViewModel
  {
    string Title { get; }
    string Content { get; }
    bool IsDownloading { get; }
  }
}
