using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using JetBrains.SourceView.SourceModel.FolderMapping;
using JetBrains.SourceView.SourceModel.Pdb;
using JetBrains.SourceView.SourceModel.SourceViewManager;
using JetBrains.SourceView.ViewModels.ViewModel.Interface;
using JetBrains.SourceView.ViewModels.ViewModel.Interface.Inner;
using JetBrains.Util;
using Xunit;

namespace Tests.SourceView
{
  public class TroublePageTests
  {
    private readonly Host myHost = new Host();

    [Fact]
    public void ThePdbErrorPageDownloadsOrBrowsesForTheSymbolFile()
    {
      var tabs = new TabManager(JetBrains.Lifetimes.Lifetime.Eternal, myHost);
      // Enum.GetValues covers every state, so a new state without a view model fails here.
      foreach (PdbErrorState state in Enum.GetValues(typeof(PdbErrorState)))
        Assert.NotNull(tabs.Open<IPdbErrorViewModel>(new PdbErrorPage { State = state }).Title);

      var page = new PdbErrorPage { State = PdbErrorState.CmPdbFileNotFound, DownloadUrls = new[] { " http://symbols ", " " }, ModuleInfo = myHost };
      var vm = tabs.Open<IPdbErrorViewModel>(page);
      // The page just opened becomes the tab manager's current source page.
      Assert.Same(page, tabs.CurrentSourcePage.Value);

      Assert.Equal("PDB file App.pdb is not found", vm.Title);
      Assert.Equal("(from specified symbol server(s):\nhttp://symbols)", vm.DownloadDescription);
      Assert.True(vm.CanBeDownloaded);
      myHost.PdbDownload = DownloadState.PdbNotFound;
      vm.DownloadPdbCommand.Execute(null);
      // A failed download only shows a message and leaves the page alone.
      Assert.Empty(page.Log);
      myHost.PdbDownload = DownloadState.Ok;
      vm.DownloadPdbCommand.Execute(null);
      vm.BrowsePdbCommand.Execute(null);
      // Trace: the failed download adds the message, the successful one invalidates the page, and
      // browsing logs "find App.pdb" and invalidates again.
      Assert.Equal(new[] { "Unable to find PDB file on symbol server(s)", "find App.pdb" }, myHost.Log);
      Assert.Equal(new[] { "invalidate", "invalidate" }, page.Log);
    }

    [Fact]
    public void AViewBoundToATroublePageHearsItsTextWhenThePageOpens()
    {
      var tabs = new TabManager(JetBrains.Lifetimes.Lifetime.Eternal, myHost);
      foreach (var page in new ISourcePage[] { new PdbErrorPage(), new DownloadPage(), new DecompilerPage(), new PdbTroublePage() })
      {
        // Added without selecting, so the handler can subscribe before SelectPage raises Title.
        tabs.AddPage(JetBrains.Lifetimes.Lifetime.Eternal, page);
        var changed = new List<string>();
        // The last tab item belongs to the page added just above.
        var vm = Assert.IsAssignableFrom<INotifyPropertyChanged>(tabs.TabStripVm.Items.Last().Content);
        vm.PropertyChanged += (sender, e) => changed.Add(e.PropertyName);
        tabs.SelectPage(page);
        Assert.Contains("Title", changed);
      }
    }

    [Fact]
    public void EveryDownloadStateOpensItsPageAndItsCommandsWork()
    {
      var tabs = new TabManager(JetBrains.Lifetimes.Lifetime.Eternal, myHost);
      foreach (DownloadTroubleState state in Enum.GetValues(typeof(DownloadTroubleState)))
        Assert.NotNull(tabs.Open<IDownloadTroubleViewModel>(new DownloadPage { State = state }).Title);

      var page = new DownloadPage { State = DownloadTroubleState.ReadyToDownload };
      var vm = tabs.Open<IDownloadTroubleViewModel>(page);
      // The ReadyToDownload state shows the page as downloading.
      Assert.True(vm.IsDownloading);
      vm.DownloadSourceCommand.Execute(null);
      vm.SearchInFolderCommand.Execute(null);
      myHost.Search = SearchInFolderState.NothingFound;
      vm.SearchInFolderCommand.Execute(null);
      vm.BrowseSourceCommand.Execute(null);
      // Trace: downloading adds "queue", and the first search, Found, invalidates. The second
      // search, NothingFound, shows "No files found" instead, and browsing logs "find C.cs" and
      // invalidates.
      Assert.Equal(new[] { "queue", "invalidate", "invalidate" }, page.Log);
      Assert.Equal(new[] { "No files found", "find C.cs" }, myHost.Log);
    }

    [Fact]
    public void ThePdbTroublePageOffersEachMissingSourceAndReportsFailedDownloads()
    {
      var page = new PdbTroublePage();
      // A fails with NotDownloaded and B with NotInCache, and each result maps to its own message.
      page.TroubleSourceCodes.Add(new MissingSource { FileName = FileSystemPath.Parse("/src/A.cs"), Result = GetSourceResult.NotDownloaded });
      page.TroubleSourceCodes.Add(new MissingSource { FileName = FileSystemPath.Parse("/src/B.cs"), Result = GetSourceResult.NotInCache });
      // The tab manager is created inline because only the returned view model is needed.
      var vm = new TabManager(JetBrains.Lifetimes.Lifetime.Eternal, myHost).Open<IPdbTroubleViewModel>(page);

      Assert.Equal("Source files are not found", vm.Title);
      var items = vm.Items.Cast<IPdbTroubleActionViewModel>().ToList();
      Assert.Equal(new[] { "/src/A.cs", "/src/B.cs" }, items.Select(i => i.SourceFilePath));
      foreach (var item in items)
        item.DownloadSourceCommand.Execute(null);
      items[0].BrowseSourceCommand.Execute(null);
      // Order: A's download message, then B's, then browsing from A's item logs its file name.
      Assert.Equal(new[] { "Unable to download the file", "No files found", "find A.cs" }, myHost.Log);
      // Across the two failed downloads and the browse, the page is invalidated once.
      Assert.Equal(new[] { "invalidate" }, page.Log);
    }

    [Fact]
    public void TheDecompilerPageTurnsTheDecompilerOnOrFindsTheModule()
    {
      var tabs = new TabManager(JetBrains.Lifetimes.Lifetime.Eternal, myHost);
      foreach (DecompileTroubleState state in Enum.GetValues(typeof(DecompileTroubleState)))
        Assert.NotNull(tabs.Open<IDecompilerTroubleViewModel>(new DecompilerPage { State = state }).Title);

      var off = tabs.Open<IDecompilerTroubleViewModel>(new DecompilerPage { State = DecompileTroubleState.DecompileOff });
      var enable = (IEnableDecompilerViewModel) off.DetailViewModel;
      // Showing the agreement logs "licence" through Host, and enabling stays unavailable
      // afterwards.
      enable.ShowDecompilerAgreementCommand.Execute(null);
      Assert.False(enable.EnableDecompilerCommand.CanExecute(null));

      var page = new DecompilerPage { State = DecompileTroubleState.NoModule };
      var noModule = tabs.Open<IDecompilerTroubleViewModel>(page);
      // The title uses only the module's file name, while the content shows the full original
      // path.
      Assert.Equal("Unable to find module Lib.dll", noModule.Title);
      Assert.Equal("Original module path: /app/Lib.dll", noModule.Content);
      ((ISelectModuleViewModel) noModule.DetailViewModel).BrowseModuleCommand.Execute(null);
      // Browsing for the module logs "find Lib.dll" after the earlier "licence" and invalidates
      // the page once.
      Assert.Equal(new[] { "licence", "find Lib.dll" }, myHost.Log);
      Assert.Equal(new[] { "invalidate" }, page.Log);
    }
  }
}
