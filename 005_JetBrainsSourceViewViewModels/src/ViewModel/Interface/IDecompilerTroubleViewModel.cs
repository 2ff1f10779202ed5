/*
 * Page view model with a title, content text, a wait animation flag and an untyped detail view
 * model.
 */
using JetBrains.SourceView.ViewModels.ViewModel.Interface.Core;


namespace JetBrains.SourceView.ViewModels.ViewModel.Interface
{
  public interface IDecompilerTroubleViewModel : IPageViewModelBase
  {
    string Title { get; }
    string Content { get; }
    bool ShowWaitAnimation { get; }
    object DetailViewModel { get; }
  }
}
