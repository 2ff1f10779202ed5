/*
 * Module page inputs: a file path and a page invalidation method.
 */
using JetBrains.Util;

namespace JetBrains.SourceView.ViewModels.ViewModel.Interface.Parameters
{
    public interface IModuleParameters
    {
        FileSystemPath FileName { get; }

        void InvalidatePage();
    }
}
