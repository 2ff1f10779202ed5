/*
 * Contract for page view models: one Init method, which ISourcePageViewModel inherits.
 */
namespace JetBrains.SourceView.ViewModels.ViewModel.Interface.Core
{
    public interface IPageViewModelBase
    { 
        void Init();
    }
}
