/*
 * Maps each source page to a tab in a tab strip that is built lazily. It keeps the selected tab,
 * the current page and the open-in-Visual-Studio target in step. AddPage asks GetPageViewModel for
 * a view model, header and icon chosen by the page's interface type, wraps them in a TabStripItem,
 * and registers the pair in myPageMap and the tab list under the page's lifetime. Source pages
 * reuse pooled SourcePageViewModel instances that go back to the pool when that lifetime ends,
 * while trouble pages get a fresh view model each time. Selection changes from the tab strip run
 * Init on the tab's content and publish the page through CurrentSourcePage.
 */
namespace JetBrains.SourceView.ViewModels
{
  using System;
  using System.Collections.Generic;
  using System.Linq;
  using Application.UI.Controls.TabStripView;
  using Application.UI.Components.Fonts;
  using Common.Util;
  using Common.Util.DataPipes;
  using DataFlow;
  using Lifetimes;
  using SourceCodeManager;
  using SourceModel;
  using SourceModel.Resources;
  using SourceModel.SourceViewManager;
  using SourceServices.Interface.TextEditor;
  using UI.Icons;
  using ViewModel;
  using ViewModel.Interface.Core;
  using ViewModels.ShellComponents;
  using Util;
  using Util.Logging;
  using Util.RichText;

  public abstract class SourceViewTabManagerBase : ISourceViewTabManager
  {
    // ReSharper disable InconsistentNaming
    private const string TabPageName_MultiFileTroublePage = "Error";
    /// <summary>
    /// Tab header templates. The {0} forms take a file name for the header and a full path for the
    /// tooltip, and several error pages share the header Error.
    /// </summary>
    private const string TabPageName_DecompiledSourcePage = "Decompiled source";
    private const string TabPageName_PdbSourcePage = "{0}";
    private const string TabPageName_PdbCandidateSourcePage = "{0}";
    private const string TabPageName_DecompilerOffSourcePage = "Decompiled source";
    private const string TabPageName_DecompilerTroubleSourcePage = "Decompiled source";
    private const string TabPageName_PdbErrorPage = "Error";
    private const string TabPageName_PdbNoSourcesPage = "Error";
    private const string TabPageName_ReadyToDownloadSourcePage = "{0}";
    // ReSharper restore InconsistentNaming
    
    private readonly Lazy<TabStripViewModel> myTabStripVm;
    /// <summary>
    /// Set on every selection change; it holds null when nothing is selected.
    /// </summary>
    private readonly IProperty<ISourcePage> myCurrentSourcePage;
    /// <summary>
    /// Links each added page to its tab. GetSourcePage searches it by value to turn a selected tab
    /// back into its page.
    /// </summary>
    private readonly Dictionary<ISourcePage, TabStripItem> myPageMap
      = new Dictionary<ISourcePage, TabStripItem>();
    private TabStripItem mySelectedTab;

    protected readonly Lifetime myLifetime;
    protected readonly ISourceService mySourceService;
    protected readonly ISourcePageUiActions myUIActions;
    protected readonly OpenInVisualStudioComponent myOpenInVisualStudioComponent;
    
    protected readonly IDataController<bool> myShowIlCode;
    protected readonly IDataProvider<JetFont> myCodeFont;

    private readonly ICommandContainer myOpenInVisualStudioCommand;
    private readonly Action<FileSystemPath, FileSystemPath> myAddSubstitution;
    
    protected SourceViewTabManagerBase(Lifetime lifetime, 
      ISourceService sourceService, 
      ISourcePageUiActions uiActions,
      IFontsManager fontsManager,
      OpenInVisualStudioComponent openInVisualStudioComponent)
    {
      myLifetime = lifetime;
      mySourceService = sourceService;
      myUIActions = uiActions;
      myOpenInVisualStudioComponent = openInVisualStudioComponent;
      myCodeFont = fontsManager.DefaultCodeFont.ToDataProvider();
      // The tab strip is created on first access to TabStripVm. Bracket attaches its selection
      // handler at that moment and detaches it when the manager lifetime ends.
      myTabStripVm = new Lazy<TabStripViewModel>(() =>
      {
        var vm = CreateTabStripVm();
        lifetime.Bracket(
          () => { vm.SelectedItemChanged += OnSelectedItemChanged; },
          () => { vm.SelectedItemChanged -= OnSelectedItemChanged; });
        return vm;
      });
      myCurrentSourcePage = new Property<ISourcePage>("SourceViewTabManager::CurrentSourcePage");
      // A single IL-visibility switch, starting off, is passed to every SourcePageViewModel this
      // manager creates, so all source tabs share it.
      myShowIlCode = DataProviders.Create(false);
      // A single command, enabled by CanOpenProvider and running Open, is shared by all source
      // tabs. What it opens follows the method set in OnSelectedItemChanged.
      myOpenInVisualStudioCommand = openInVisualStudioComponent.CanOpenProvider.ToCommand(openInVisualStudioComponent.Open);
      myAddSubstitution = uiActions.AddSubstitution;
    }

    /// <summary>
    /// Called only when the pool is empty, and always with the manager lifetime rather than a page
    /// lifetime.
    /// </summary>
    protected abstract ISourceViewerControl CreateSourceViewControl(Lifetime lifetime);


    // This should be safe due to the life times
    private readonly Stack<SourcePageViewModel> mySourcePageViewModelPool = new Stack<SourcePageViewModel>();

    protected TabStripViewModel CreateTabStripVm()
    {
      return new TabStripViewModel()
      {
        OpenTabMode = TabStripOpenTabMode.PreviewTab
      };
    }
    
    private void OnSelectedItemChanged(object sender, EventArgs e)
    {
      // SelectPage calls this with a null sender to clear the selection. The null-conditional then
      // yields a null item, so the page and content are null too.
      var selectedItem = ((TabStripViewModel) sender)?.SelectedItem;
      var selectedSourcePage = GetSourcePage(selectedItem);
      
      var pageViewModel = (IPageViewModelBase) selectedItem?.Content;
      pageViewModel?.Init();
      
      mySelectedTab = selectedItem;
      // Receives null when nothing is selected or when the content does not implement
      // IFunctionFilenameProvider.
      myOpenInVisualStudioComponent.SetMethod(selectedItem?.Content as IFunctionFilenameProvider);
      myCurrentSourcePage.SetValue(selectedSourcePage);
    }

    private ISourcePage GetSourcePage(TabStripItem selectedItem)
    {
      if (selectedItem == null)
        return null;
      // Single scans every entry and throws unless exactly one page maps to the tab, so a tab not
      // added through AddPage cannot be resolved.
      return myPageMap.Single(t => t.Value == selectedItem).Key;
    }

    public ISourcePageUiActions UIActions => myUIActions;
    public IProperty<ISourcePage> CurrentSourcePage => myCurrentSourcePage;
    public TabStripItem SelectedTab => mySelectedTab;
    public TabStripViewModel TabStripVm => myTabStripVm.Value;

    public IFunctionFilenameProvider SelectedMethodInfo
    {
      get { return mySelectedTab?.Content as IFunctionFilenameProvider; }
    }

    public void AddPage(Lifetime lifetime, ISourcePage sourcePage)
    {
      var pageViewModel = GetPageViewModel(lifetime, sourcePage,
        out var shortName, out var fullName, out var iconId);
      // Tabs can be neither closed nor pinned. The header shows the short name and icon, and the
      // tooltip shows the full name.
      var tabStripItem = new TabStripItem(TabStripVm)
      {
        Closable = false,
        Pinnable = false,
        Content = pageViewModel,
        Header = new TabHeaderViewModel(shortName, iconId),
        Tooltip = fullName,
      };
      // The map entry is written before the tab joins the list, so a selection event raised for
      // the new tab can already find its page.
      myPageMap.Add(lifetime, sourcePage, tabStripItem);
      TabStripVm.Items.Add(lifetime, tabStripItem);
    }

    public void SelectPage(ISourcePage sourcePage)
    {
      if (sourcePage == null)
      {
        OnSelectedItemChanged(null, EventArgs.Empty);
        return;
      }
        
      // Throws KeyNotFoundException for a page that was never added.
      var tabItem = myPageMap[sourcePage];
      var pageViewModel= (IPageViewModelBase) tabItem.Content;
      // A null content leaves the selection unchanged.
      if (pageViewModel == null)
        return;
      // Init runs before the tab is selected, so its texts are in place when the tab becomes
      // current.
      pageViewModel.Init();
      tabItem.IsSelected = true;
    }

    private SourcePageViewModel GetSourcePageViewModel(Lifetime lifetime)
    {
      // Pops a pooled view model, or builds one bound to the manager lifetime. The page lifetime
      // only decides when the view model goes back onto the stack, so a later page can reuse the
      // same instance and control.
      var vm = mySourcePageViewModelPool.Count > 0 
                 ? mySourcePageViewModelPool.Pop() 
                 : new SourcePageViewModel(myLifetime, CreateSourceViewControl(myLifetime), myShowIlCode, myOpenInVisualStudioCommand, myAddSubstitution);
      lifetime.AddAction(() => mySourcePageViewModelPool.Push(vm));
      return vm;
    }

    private IPageViewModelBase GetPageViewModel(Lifetime lifetime, ISourcePage sourcePage, 
      out string shortName, out string fullName, out IconId iconId)
    {

      // Type patterns are tried in order, so a page implementing several of these interfaces takes
      // the first matching branch. A null page matches none of them.
      switch (sourcePage)
      {
        case IPdbTroubleSourcePage page:
          shortName = fullName = TabPageName_PdbErrorPage;
          iconId = SourcetabsThemedIcons.SourceError.Id;
          return new PdbTroubleViewModel(page, myUIActions);
        case IShowDecompileSourcePage page:
          fullName = page.Source.LocalFileName.ToString();
          shortName = TabPageName_DecompiledSourcePage;
          iconId = SourcetabsThemedIcons.DecompCode.Id;
          var pageVm = GetSourcePageViewModel(lifetime);
          pageVm.SourcePage = page;
          return pageVm;
        case IShowPdbSourcePage page:
          // With the {0} template, the header is just the file name and the tooltip is the full
          // path; for example, a file named Foo.cs gets the header Foo.cs.
          fullName = string.Format(TabPageName_PdbSourcePage, page.Source.LocalFileName.FullPath);
          shortName = string.Format(TabPageName_PdbSourcePage, page.Source.LocalFileName.Name);
          iconId = SourcetabsThemedIcons.SourceCode.Id;
          var pageVmPdb = GetSourcePageViewModel(lifetime);
          pageVmPdb.SourcePage = page;
          return pageVmPdb;
        case IShowPdbCandidatesSourcePage page:
          fullName = string.Format(TabPageName_PdbCandidateSourcePage, page.Source.LocalFileName.FullPath);
          shortName = string.Format(TabPageName_PdbCandidateSourcePage, page.Source.LocalFileName.Name);
          iconId = SourcetabsThemedIcons.SourceCode.Id;
          var pageVmMulti = GetSourcePageViewModel(lifetime);
          pageVmMulti.SourcePage = page;
          return pageVmMulti;
          
        case IDecompilerTroubleSourcePage page:
          iconId = SourcetabsThemedIcons.DecompError.Id;
          switch (page.State)
          {
            case DecompileTroubleState.DecompileOff:
              shortName = TabPageName_DecompilerOffSourcePage;
              fullName = shortName;
              break;
            case DecompileTroubleState.NoModule:
              fullName = page.ModulePath.FullPath;
              shortName = TabPageName_DecompilerTroubleSourcePage;
              iconId = SourcetabsThemedIcons.DecompCode.Id;
              break;
            case DecompileTroubleState.NativeModule:
            case DecompileTroubleState.VersionMismatch:
            case DecompileTroubleState.InvalidMvid:
            case DecompileTroubleState.DecompileError:
              shortName = TabPageName_DecompilerTroubleSourcePage;
              fullName = shortName;
              break;
            default:
              throw new ArgumentOutOfRangeException();
          }
          return new DecompilerTroubleViewModel(page, myUIActions);

        case IPdbErrorSourcePage page:
          switch (page.State)
          {
            // Every listed state ends with the header Error, taken from different constants. Any
            // unlisted state throws.
            case PdbErrorState.PrivateSymbols:
              shortName = TabPageName_MultiFileTroublePage;
              fullName = shortName;
              break;
            case PdbErrorState.PdbSymbolsNotFound:
            case PdbErrorState.NotTrusted:
            case PdbErrorState.DownloadError:
              shortName = TabPageName_PdbNoSourcesPage;
              fullName = shortName;
              break;
            case PdbErrorState.PdbNoSourceInfo:
            case PdbErrorState.CmArg:
            case PdbErrorState.CmPdbFileNotFound:
            case PdbErrorState.CmPdbCantOpenFile:
            case PdbErrorState.CmAddrNotFound:
            case PdbErrorState.CmOffsetIlNotFound:
              shortName = TabPageName_PdbErrorPage;
              fullName = shortName;
              break;
            default:
              throw new ArgumentOutOfRangeException();
          }
          iconId = SourcetabsThemedIcons.SourceError.Id;
          return new PdbErrorViewModel(page, myUIActions);

        // Download pages, like PDB source pages, use the file name as header and the full path as
        // tooltip, and show the downloading icon.
        case IDownloadTroublePage page:
          fullName = string.Format(TabPageName_ReadyToDownloadSourcePage, page.SourceFileName.FullPath);
          shortName = string.Format(TabPageName_ReadyToDownloadSourcePage, page.SourceFileName.Name);
          iconId = SourcetabsThemedIcons.SourceDownloading.Id;
          return new DownloadTroubleViewModel(page, myUIActions);
      }
      // Reached for a null page or for any type not matched above.
      throw new ApplicationException("Invalid page");
    }
  } // SourceViewTabManagerBase
}
