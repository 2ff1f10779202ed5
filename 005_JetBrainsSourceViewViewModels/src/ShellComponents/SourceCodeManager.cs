/*
 * Builds, once at construction, the data pipeline that keeps the source page in step with the
 * selected tree node. The selected node and the snapshot date are merged into a SourceCodeInput.
 * That input is pushed again whenever folder-mapping settings change, the tab controller raises
 * its indexer signal, or the folder indexer reports a model update. The result, together with the
 * tool window's visibility, is handed to SourceCodeController.Link, which drives the view, the
 * info extractor and the tab controller. A separate subscription clears the tab controller's
 * source info on each indexer update. An exception while the pipeline is built is logged and
 * swallowed, so the title subscription at the end is still wired.
 */
using System;
using JetBrains.Annotations;
using JetBrains.Application;
using JetBrains.Application.Parts;
using JetBrains.Application.Threading;
using JetBrains.Common.Util;
using JetBrains.Common.Util.DataPipes;
using JetBrains.Lifetimes;
using JetBrains.SourceView.SourceCodeManager;
using JetBrains.SourceView.SourceModel;
using JetBrains.SourceView.SourceModel.FolderMapping;
using JetBrains.SourceView.SourceModel.SourceViewManager;
using JetBrains.SourceView.SourceServices.Interface.TextEditor;
using JetBrains.Util.Logging;

namespace JetBrains.SourceView.ViewModels.ShellComponents
{
  [ShellComponent(Instantiation.ContainerAsyncAnyThreadSafe)]
  internal class SourceCodeManager
  {
    /// <summary>
    /// Controller that ignores every page kind except download-trouble pages: a page whose state is
    /// ReadyToDownload is put on the download queue, and pages in any other state are left alone.
    /// </summary>
    private class EmptySourcePageController : ISourcePageController
    {
      /// <summary>
      /// The only instance, because the constructor is private; it is passed to SourceTabController
      /// as its page controller.
      /// </summary>
      public static readonly ISourcePageController Instance = new EmptySourcePageController();

      private EmptySourcePageController()
      {
      }

      public void ShowSourceCode(IShowSourcePage sourcePage)
      {
      }

      public void ShowDecompilerTrouble(IDecompilerTroubleSourcePage decompilerTroubleSourcePage)
      {
      }

      public void ShowPdbError(IPdbErrorSourcePage pdbErrorSourcePage)
      {
      }

      public void ShowReadyToDownload(IDownloadTroublePage readyToDownloadSourcePage)
      {
        if (readyToDownloadSourcePage.State == DownloadTroubleState.ReadyToDownload)
          readyToDownloadSourcePage.AddToDownloadQueue();
      }

      public void ShowPdbTrouble(IPdbTroubleSourcePage pdbTroubleSourcePage)
      {
      }
    }

    public SourceCodeManager(Lifetime lifetime, [NotNull] IThreading threading, [NotNull] ISelectedSourceNodeProvider selectedNodeManager,
            [NotNull] ISourceCodeView sourceCodeView,
            [NotNull] SourceTabContoller tabView, [NotNull] IFolderMappingManager folderMappingManager, [NotNull] ISourcePageBuilder sourcePageBuilder,
            [NotNull] ISourceInfoExtractor sourceInfoExtractor, [NotNull] IFolderIndexer folderIndexer)
    {
      if (selectedNodeManager == null) throw new ArgumentNullException("selectedNodeManager");
      if (sourceCodeView == null) throw new ArgumentNullException("sourceCodeView");
      if (tabView == null) throw new ArgumentNullException("tabView");
      if (folderMappingManager == null) throw new ArgumentNullException("folderMappingManager");
      if (sourcePageBuilder == null) throw new ArgumentNullException("sourcePageBuilder");
      if (sourceInfoExtractor == null) throw new ArgumentNullException("sourceInfoExtractor");
      if (folderIndexer == null) throw new ArgumentNullException("folderIndexer");
      if (threading == null) throw new ArgumentNullException("threading");

      // Payload-free signal that the tab controller raises through its RaiseChanged callback; it
      // is one of the triggers that re-sends the page input.
      var indexerSignal = DataProviders.CreateAsync<TVoid>();

      try
      {
        var tabController = new SourceTabController(lifetime, tabView,
                                                    folderMappingManager.DownloadSources,
                                                    folderMappingManager.DecompileSources,
                                                    sourcePageBuilder,
                                                    EmptySourcePageController.Instance,
                                                    indexerSignal.RaiseChanged);

        // Turns the OnSettingsChanged event into a provider by attaching and detaching the handler
        // through the two lambdas.
        var searchSettingsSignal =
                DataProviders.CreateCustomSignal(h => folderMappingManager.OnSettingsChanged += h,
                                                 h => folderMappingManager.OnSettingsChanged -= h).ToProvider().DeferUpdate();

        var pageUpdateData =
                // Current selected tree node data
                selectedNodeManager.CurrentNode.Combine(selectedNodeManager.SnapshotTakenDate, (node, time) => new SourceCodeInput {NodeInfo = node, SnapshotTime = time}).DeferUpdate();

        // Clear data if indexer updates.
        folderIndexer.ModelUpdated.Guarded(threading, "Clear current source page")
                     .Subscribe(lifetime, _ => tabController.ClearSourceInfo());

        // The combiner ignores the three signal values and returns the current input, so any of
        // them firing re-sends the same node and time, which rebuilds the page.
        pageUpdateData = pageUpdateData
                        // Changes if settings change or indexer update finished
                        .Combine(searchSettingsSignal, indexerSignal.SwitchToMainThread(false), folderIndexer.ModelUpdated, (v, _, __, ___) => v)
                        .Guarded(threading, "Update source page");

        // The pipe lifetime is derived from the component lifetime, so the link ends when the
        // component does.
        SourceCodeController.Link(lifetime.CreateDataPipeLifetime(), sourceCodeView, sourceInfoExtractor, tabController,
                                  pageUpdateData,
                                  sourceCodeView.ToolWindowInstance.Visible.ToDataProvider(),
                                  true);
      }
      catch (Exception ex)
      {
        // Logging instead of rethrowing keeps construction going, so the title still updates even
        // when the page pipeline failed to build.
        Logger.LogException(ex);
      }

      // Title path: node to its Signature (null given as fallback), guarded on the threading
      // object, then the name with control characters escaped (empty string given as fallback).
      selectedNodeManager.CurrentNode.TransformSafe(t => t.Signature, null)
                                .Guarded(threading, "Update title")
                                .TransformSafe(t => t.Name.EscapeControlChars(), string.Empty)
                                .Subscribe(lifetime, sourceCodeView.ChangeTitle);
    }
  }
}
