/*
 * Builds the page shown when the source files named in a PDB cannot be found. Init picks singular
 * or plural wording from the number of trouble source codes, and adds "or locked" to the title
 * when the page reports locked files. It creates one action view model per source code, sharing
 * the page's invalidation callback and UI actions, then raises notifications for Title, Content
 * and Items.
 */
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using JetBrains.Common.Util;
using JetBrains.Common.Util.ViewModel;
using JetBrains.Util;
using JetBrains.SourceView.SourceModel.SourceViewManager;
using JetBrains.SourceView.SourceServices.Interface;
using JetBrains.SourceView.ViewModels.ViewModel.Inner;
using JetBrains.SourceView.ViewModels.ViewModel.Interface;

namespace JetBrains.SourceView.ViewModels.ViewModel
{
  public class PdbTroubleViewModel : IPdbTroubleViewModel, INotifyPropertyChanged
  {
    private const string MultiFilePage_Title_MultiFile = "Source files are not found";
    private const string MultiFilePage_Title_SingleFile = "Source file is not found";

    private const string MultiFilePage_Title_MultiFile_Locked = "Source files are not found or locked";
    private const string MultiFilePage_Title_SingleFile_Locked = "Source file is not found or locked";

    private const string MultiFilePage_Body_MultiFile = "Specify a path to source files or try to download source files from source server";
    private const string MultiFilePage_Body_SingleFile = "Specify a path to source file or try to download source file from source server";

    private readonly IPdbTroubleSourcePage       myPdbTroubleSourcePage;
    private readonly ISourcePageUiActions        myUIActions;
    private readonly IList<object>               myItems;

    private string                               myTitle;
    private string                               myContent;

    public PdbTroubleViewModel(IPdbTroubleSourcePage pdbTroubleSourcePage, ISourcePageUiActions uiActions)
    {
      myPdbTroubleSourcePage = pdbTroubleSourcePage;
      myUIActions = uiActions;
      // Starts empty, so Items is an empty sequence rather than null before Init.
      myItems = new List<object>();
    }

    public void Init()
    {
      // Like its twins, Init fills the page once; later calls keep it.
      if (myTitle != null || myContent != null)
        return;
      var sourceCodes = myPdbTroubleSourcePage.TroubleSourceCodes;
      // More than one entry selects plural wording. Zero or one selects singular, so an empty list
      // still reads "Source file is not found".
      var multiFile = sourceCodes.Count > 1;
      if (myPdbTroubleSourcePage.HasLockedFiles)
        myTitle = multiFile ? MultiFilePage_Title_MultiFile_Locked : MultiFilePage_Title_SingleFile_Locked;
      else
        myTitle = multiFile ? MultiFilePage_Title_MultiFile : MultiFilePage_Title_SingleFile;
      // The body depends only on the file count; locked files change only the title.
      myContent = multiFile ? MultiFilePage_Body_MultiFile : MultiFilePage_Body_SingleFile;

      // One set of download, browse and search commands for each source file not found.
      foreach (var sourceCode in sourceCodes)
        myItems.Add(new PdbTroubleActionViewModel(sourceCode, myPdbTroubleSourcePage.InvalidatePage, myUIActions));

      PropertyChanged.Raise(this, () => Title);
      PropertyChanged.Raise(this, () => Content);
      PropertyChanged.Raise(this, () => Items);
    }

    public string Title
    {
      get { return myTitle; }
    }

    public string Content
    {
      get { return myContent; }
    }

    public IEnumerable<object> Items
    {
      get { return myItems; }
    }
    
    public event PropertyChangedEventHandler PropertyChanged;
  }
}
