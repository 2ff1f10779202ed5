/*
 * Root view model contract pairing an error panel and a tab manager, each with its own boolean
 * visibility notifier.
 */
using JetBrains.Common.Util;
using JetBrains.Common.Util.DataPipes;

namespace JetBrains.SourceView.ViewModels.ViewModel.Interface
{
    public interface ISourceCodeRootVm
    {
        ISourcelessNodeViewModel ErrorPanel { get; }
        IDataNotifier<bool> IsErrorPanelVisible { get; }

        ISourceViewTabManager TabManager { get; }
        IDataNotifier<bool> IsTabManagerVisible { get; }
    }
}
