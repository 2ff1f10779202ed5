using System;
using System.Collections.Generic;
using System.Linq;
using JetBrains.Application.UI.ToolWindowManagement;
using JetBrains.Common.Util;
using JetBrains.Common.Util.DataPipes;
using JetBrains.DataFlow;
using JetBrains.Lifetimes;
using JetBrains.SourceView.SourceModel.SourceViewManager;
using JetBrains.SourceView.SourceServices.Interface;

namespace JetBrains.SourceView.SourceCodeManager
{
  /// <summary>
  /// The tree node whose source is asked for.
  /// </summary>
  public sealed class SourceNodeInfo
  {
    public SourceNodeInfo(FunctionSignatureInfo signature) { Signature = signature; }

    public FunctionSignatureInfo Signature { get; }
  }

  public interface ISelectedSourceNodeProvider
  {
    IDataProvider<SourceNodeInfo> CurrentNode { get; }
    IDataProvider<DateTime?> SnapshotTakenDate { get; }
  }

  public sealed class SourceCodeInput
  {
    public SourceNodeInfo NodeInfo { get; set; }
    public DateTime? SnapshotTime { get; set; }
  }

  /// <summary>
  /// The tool window that shows the source pages.
  /// </summary>
  public interface ISourceCodeView
  {
    ToolWindowInstance ToolWindowInstance { get; }
    void ChangeTitle(string title);
  }

  /// <summary>
  /// Finds what is known of a node's source (symbol files, source files, module).
  /// </summary>
  public interface ISourceInfoExtractor
  {
    object ExtractSourceInfo(SourceCodeInput input);
  }

  /// <summary>
  /// Turns the source info into pages; a page calls <c>invalidate</c> when it is to be built again.
  /// </summary>
  public interface ISourcePageBuilder
  {
    IEnumerable<ISourcePage> BuildPages(object sourceInfo, bool downloadSources, bool decompileSources, Action invalidate);
  }

  /// <summary>
  /// Told of each page shown, by its kind.
  /// </summary>
  public interface ISourcePageController
  {
    void ShowSourceCode(IShowSourcePage sourcePage);
    void ShowDecompilerTrouble(IDecompilerTroubleSourcePage decompilerTroubleSourcePage);
    void ShowPdbError(IPdbErrorSourcePage pdbErrorSourcePage);
    void ShowReadyToDownload(IDownloadTroublePage readyToDownloadSourcePage);
    void ShowPdbTrouble(IPdbTroubleSourcePage pdbTroubleSourcePage);
  }

  /// <summary>
  /// Shows the pages of one node's source info as tabs, each living until the next info comes.
  /// </summary>
  public sealed class SourceTabController
  {
    private readonly Lifetime myLifetime;
    private readonly ISourceTabView myTabView;
    private readonly IProperty<bool> myDownloadSources;
    private readonly IProperty<bool> myDecompileSources;
    private readonly ISourcePageBuilder myPageBuilder;
    private readonly ISourcePageController myPageController;
    private readonly Action<TVoid> myPageInvalidated;
    private LifetimeDefinition myPages;

    public SourceTabController(Lifetime lifetime, ISourceTabView tabView, IProperty<bool> downloadSources, IProperty<bool> decompileSources,
      ISourcePageBuilder pageBuilder, ISourcePageController pageController, Action<TVoid> pageInvalidated)
    {
      myLifetime = lifetime;
      myTabView = tabView;
      myDownloadSources = downloadSources;
      myDecompileSources = decompileSources;
      myPageBuilder = pageBuilder;
      myPageController = pageController;
      myPageInvalidated = pageInvalidated;
    }

    public void ClearSourceInfo()
    {
      myPages?.Terminate();
      myPages = null;
      myTabView.ResetTabs();
    }

    public void ShowSourceInfo(object sourceInfo)
    {
      ClearSourceInfo();
      if (sourceInfo == null)
        return;
      myPages = myLifetime.CreateNested();
      var pages = myPageBuilder.BuildPages(sourceInfo, myDownloadSources.Value, myDecompileSources.Value, () => myPageInvalidated(TVoid.Instance)).ToList();
      foreach (var page in pages)
      {
        myTabView.AddTab(myPages.Lifetime, page);
        switch (page)
        {
          case IShowSourcePage p: myPageController.ShowSourceCode(p); break;
          case IDecompilerTroubleSourcePage p: myPageController.ShowDecompilerTrouble(p); break;
          case IPdbErrorSourcePage p: myPageController.ShowPdbError(p); break;
          case IDownloadTroublePage p: myPageController.ShowReadyToDownload(p); break;
          case IPdbTroubleSourcePage p: myPageController.ShowPdbTrouble(p); break;
        }
      }
      myTabView.SelectTab(pages.FirstOrDefault());
    }
  }

  public static class SourceCodeController
  {
    /// <summary>
    /// Shows the source info of each input; with <paramref name="onlyWhenVisible"/>, only while the
    /// view is visible.
    /// </summary>
    public static void Link(DataPipeLifetime lifetime, ISourceCodeView view, ISourceInfoExtractor extractor, SourceTabController tabController,
      IDataProvider<SourceCodeInput> input, IDataProvider<bool> visible, bool onlyWhenVisible)
    {
      input.Combine(visible, (value, isVisible) => (value, isVisible)).Subscribe(lifetime.Lifetime, t =>
      {
        if (onlyWhenVisible && !t.isVisible)
          return;
        tabController.ShowSourceInfo(t.value?.NodeInfo == null ? null : extractor.ExtractSourceInfo(t.value));
      });
    }
  }
}
