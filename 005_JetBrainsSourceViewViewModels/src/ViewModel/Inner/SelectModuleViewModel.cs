using System.Windows.Input;
using JetBrains.Application.UI.Commands;
using JetBrains.SourceView.SourceModel;
using JetBrains.SourceView.SourceModel.SourceViewManager;
using JetBrains.SourceView.ViewModels.ViewModel.Interface.Inner;
using JetBrains.Common.Util.DataPipes;
using JetBrains.SourceView.ViewModels.ViewModel.Interface.Parameters;
using JetBrains.Util;

namespace JetBrains.SourceView.ViewModels.ViewModel.Inner
{
  internal class SelectModuleViewModel : ISelectModuleViewModel
  {
    private readonly IDecompilerTroubleSourcePage myDecompileTroublePage;

    public SelectModuleViewModel(IDecompilerTroubleSourcePage decompileTroublePage, ISourcePageUiActions uiActions)
    {
      myDecompileTroublePage = decompileTroublePage;
      // The page is invalidated after every browse, because nothing here checks what the user
      // chose.
      BrowseModuleCommand = new DelegateCommand(() =>
        {
          uiActions.BrowseFile(FileName);
          InvalidatePage();
        });
    }

    public FileSystemPath FileName
    {
      get { return myDecompileTroublePage.ModulePath; }
    }

    public ICommand BrowseModuleCommand { get; private set; }
    public void InvalidatePage()
    {
      myDecompileTroublePage.InvalidatePage();
    }
  }
}
