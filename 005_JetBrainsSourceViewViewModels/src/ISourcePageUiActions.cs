/*
 * Callbacks a source page uses to hand user-facing work to the UI: showing source download errors,
 * getting or browsing for PDB files, searching folders and adding path substitutions.
 */
using JetBrains.Application.Threading;
using JetBrains.Application.Progress;
using JetBrains.Metadata.Debug.Pdb;
using JetBrains.SourceView.SourceModel.FolderMapping;
using JetBrains.Util;

namespace JetBrains.SourceView.ViewModels
{
  public interface ISourcePageUiActions
  {
    void ShowDownloadSourceError(GetSourceResult result, string detailedLog);
    bool DownloadPdbFile(IDebugAssemblyInfo info);
    void BrowseFile(FileSystemPath originalPdbFileName);
    bool SearchInFolder(FileSystemPath folder);
    void ShowDecompilerLicence();
    void TurnOnDecompiler();
    void AddSubstitution(FileSystemPath source, FileSystemPath target); 
  }
}
