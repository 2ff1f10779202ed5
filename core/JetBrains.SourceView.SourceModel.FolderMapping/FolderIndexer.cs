/*
 * Lets the user pick a folder in which to search for a missing source file. The search result is
 * recorded as a folder substitution, and listeners are then signalled. ProcessSearchInFolderDialog
 * runs the whole path: dialog, recursive search, mapping update, ModelUpdated. It returns a state
 * saying how the search ended.
 */
using System;
using System.IO;
using System.Linq;
using JetBrains.Application;
using JetBrains.Application.Parts;
using JetBrains.Common.Util;
using JetBrains.Common.Util.DataPipes;
using JetBrains.Util;

namespace JetBrains.SourceView.SourceModel.FolderMapping
{
  /// <summary>
  /// Looks for a source file under a folder the user picks; the first file of its name maps the
  /// original folder to the one found, and the index tells it has changed.
  /// </summary>
  [ShellComponent(Instantiation.DemandAnyThreadSafe)]
  public sealed class FolderIndexer : IFolderIndexer
  {
    private readonly Lazy<ISourceViewUiManager> myUi;
    private readonly IFolderMappingManager myMapping;
    private readonly IAsyncDataController<TVoid> myModelUpdated = DataProviders.CreateAsync<TVoid>();

    public FolderIndexer(Lazy<ISourceViewUiManager> ui, IFolderMappingManager mapping)
    {
      myUi = ui;
      myMapping = mapping;
    }

    public IDataProvider<TVoid> ModelUpdated => myModelUpdated;

    public SearchInFolderResult ProcessSearchInFolderDialog(FileSystemPath sourcePath)
    {
      // The dialog is preselected to the folder the file originally sat in.
      var root = myUi.Value.AskRootFolderToSearchIn(sourcePath.Parent);
      // A null or empty answer counts as a cancel, reported with an empty log.
      if (root.IsNullOrEmpty()) return new SearchInFolderResult(SearchInFolderState.UserCanceled, "");
      try
      {
        // Matches on file name alone across all subfolders, and the first file enumerated wins, so
        // among duplicates the choice follows enumeration order.
        var found = Directory.EnumerateFiles(root.FullPath, sourcePath.Name, SearchOption.AllDirectories).FirstOrDefault();
        if (found == null) return new SearchInFolderResult(SearchInFolderState.NothingFound, "No " + sourcePath.Name + " under " + root.FullPath);
        myMapping.AddSubstitution(sourcePath.Parent.FullPath, Path.GetDirectoryName(found), true);
        // Raised only after the substitution is stored, so listeners already see the new mapping.
        myModelUpdated.RaiseChanged(TVoid.Instance);
        return new SearchInFolderResult(SearchInFolderState.Found, found);
      }
      catch (Exception e) when (e is IOException || e is UnauthorizedAccessException)
      {
        return new SearchInFolderResult(SearchInFolderState.SearchingFailed, e.Message);
      }
    }
  }
}
