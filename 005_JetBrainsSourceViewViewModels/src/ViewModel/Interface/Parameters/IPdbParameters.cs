/*
 * PDB page inputs: debug assembly info, a download flag, the original PDB file name and page
 * invalidation.
 */
using JetBrains.Metadata.Debug.Pdb;
using JetBrains.Util;

namespace JetBrains.SourceView.ViewModels.ViewModel.Interface.Parameters
{
    public interface IPdbParameters
    {
        IDebugAssemblyInfo AssemblyInfo { get; }

        bool CanBeDownloaded { get; }

        FileSystemPath OriginalPdbFileName { get; }

        void InvalidatePage();
    }
}
