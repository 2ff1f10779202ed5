/*
 * Source page inputs: a file path, a download-availability provider, a method that starts the
 * download, and page invalidation.
 */
using JetBrains.Common.Util.DataPipes;
using JetBrains.Util;

namespace JetBrains.SourceView.ViewModels.ViewModel.Interface.Parameters
{
    public interface ISourceParameters
    {
        FileSystemPath FileName { get; }

        IDataProvider<bool> CanBeDownloaded { get; }

        void StartDownload();
        void InvalidatePage();
    }
}
