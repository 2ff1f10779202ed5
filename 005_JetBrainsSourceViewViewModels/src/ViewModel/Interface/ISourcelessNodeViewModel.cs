/*
 * Node view model without source; it exposes only a Reason string.
 */
namespace JetBrains.SourceView.ViewModels.ViewModel.Interface
{
    public interface ISourcelessNodeViewModel
    {
        string Reason { get; }
    }
}
