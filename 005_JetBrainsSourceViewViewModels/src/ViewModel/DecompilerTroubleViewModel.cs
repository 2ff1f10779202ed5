#pragma warning disable 1591
// ReSharper disable InconsistentNaming
namespace JetBrains.SourceView.ViewModels.ViewModel
{
  using System;
  using System.ComponentModel;
  using Common.Util;
  using Inner;
  using Interface;
  using SourceModel.SourceViewManager;

  public class DecompilerTroubleViewModel : IDecompilerTroubleViewModel, INotifyPropertyChanged
  {
#region Text Constants

    private const string
      DecompilerTroubleSourcePage_Title_DecompilerOff =
        "Decompiler is disabled";
    
    private const string
      DecompilerTroubleSourcePage_Body_DecompilerOff =
        "To enable decompiler, select the checkbox below and click ‘Apply’";
    
    private const string
      DecompilerTroubleSourcePage_Title_DecompileInProgress =
        "Decompiling";

    private const string
      DecompilerTroubleSourcePage_Body_DecompileInProgress =
        "Decompiling in progress";

    private const string
      DecompilerTroubleSourcePage_Title_NoModule =
        "Unable to find module {0}";

    private const string
      DecompilerTroubleSourcePage_Body_NoModule =
        "Original module path: {0}";

    private const string
      DecompilerTroubleSourcePage_Title_NativeModule =
        "Unable to decompile the native module {0}";

    private const string
      DecompilerTroubleSourcePage_Body_NativeModule =
        "Original module path: {0}";

    private const string
      DecompilerTroubleSourcePage_Title_InvalidMvid =
        "Incorrect module {0}";

    private const string
      DecompilerTroubleSourcePage_Body_InvalidMvid =
        "Information about MVID stored in snapshot does not match information about MVID of local module" +
        "\nLocal module path: {0}";

    private const string
      DecompilerTroubleSourcePage_Title_DecompileError =
        "Decompile error";

    private const string
      DecompilerTroubleSourcePage_Body_DecompileError =
        "Error occurred during decompiling";

#endregion

    /// <summary>
    /// Read only by Init; the constructor just stores it.
    /// </summary>
    private readonly IDecompilerTroubleSourcePage myDecompileTroublePage;
    private readonly ISourcePageUiActions myUIActions;

    private string myTitle;
    private string myContent;
    private object myDetailViewModel;
    private bool myShowWaitAnimation;

    public DecompilerTroubleViewModel(IDecompilerTroubleSourcePage decompileTroublePage, ISourcePageUiActions uiActions)
    {
      myDecompileTroublePage = decompileTroublePage;
      myUIActions = uiActions;
    }

    public void Init()
    {
      // Like its twins, Init fills the texts once; later calls keep them.
      if (myTitle != null || myContent != null)
        return;
      // A null ModulePath makes both values null, and string.Format inserts an empty string for a
      // null argument. For example, the NoModule title then ends right after the word module.
      var modulePath = myDecompileTroublePage.ModulePath == null ? null : myDecompileTroublePage.ModulePath.FullPath;
      var moduleName = myDecompileTroublePage.ModulePath == null ? null : myDecompileTroublePage.ModulePath.Name;
      switch (myDecompileTroublePage.State)
      {
        case DecompileTroubleState.DecompileOff:
          myTitle = DecompilerTroubleSourcePage_Title_DecompilerOff;
          myContent = DecompilerTroubleSourcePage_Body_DecompilerOff;
          // Passes the page's InvalidatePage method as a delegate, not the page itself.
          myDetailViewModel = new EnableDecompilerViewModel(myDecompileTroublePage.InvalidatePage, myUIActions);
          break;
        case DecompileTroubleState.NoModule:
          myTitle = string.Format(DecompilerTroubleSourcePage_Title_NoModule, moduleName);
          myContent = string.Format(DecompilerTroubleSourcePage_Body_NoModule, modulePath);
          // The module picker receives the whole page, unlike the enable view model above.
          myDetailViewModel = new SelectModuleViewModel(myDecompileTroublePage, myUIActions);
          break;
        case DecompileTroubleState.NativeModule:
          myTitle = string.Format(DecompilerTroubleSourcePage_Title_NativeModule, moduleName);
          myContent = string.Format(DecompilerTroubleSourcePage_Body_NativeModule, modulePath);
          break;
        case DecompileTroubleState.VersionMismatch:
        // A version mismatch shows the same MVID texts as an invalid MVID.
        case DecompileTroubleState.InvalidMvid:
          myTitle = string.Format(DecompilerTroubleSourcePage_Title_InvalidMvid, moduleName);
          myContent = string.Format(DecompilerTroubleSourcePage_Body_InvalidMvid, modulePath);
          break;
        case DecompileTroubleState.DecompileError:
          myTitle = DecompilerTroubleSourcePage_Title_DecompileError;
          myContent = DecompilerTroubleSourcePage_Body_DecompileError;
          break;
        default:
          // An unlisted state throws before title and content are set, so they stay null and a
          // later Init tries again.
          throw new ArgumentOutOfRangeException();
      }

      // Raised only after all fields are set, so a listener reading any property sees final
      // values. DetailViewModel stays null for states that create none.
      PropertyChanged.Raise(this, () => Title);
      PropertyChanged.Raise(this, () => Content);
      PropertyChanged.Raise(this, () => DetailViewModel);
    }

    public string Title => myTitle;
    public string Content => myContent;
    public bool ShowWaitAnimation => myShowWaitAnimation;
    public object DetailViewModel => myDetailViewModel;

    public event PropertyChangedEventHandler PropertyChanged;
  }
}
