/*
 * Offers one command for browsing to a module.
 */
using System.Windows.Input;

namespace JetBrains.SourceView.ViewModels.ViewModel.Interface.Inner
{
    public interface ISelectModuleViewModel
    {
        ICommand BrowseModuleCommand { get; }
    }
}
