/*
 * Publishes the function of a call tree view's focused row, and its snapshot's start time, as data
 * the source view window shows. Follow ties the window to one view for a lifetime, and Show turns
 * each focused row into a function signature or clears it. Whether the page tabs or the error
 * panel show depends on the current node and on the tab manager having a current page.
 */
using System;
using JetBrains.Application;
using JetBrains.Application.Parts;
using JetBrains.Application.UI.ToolWindowManagement;
using JetBrains.Common.Util.DataPipes;
using JetBrains.DataFlow;
using JetBrains.dotTrace.SnapShotApi.Nodes;
using JetBrains.dotTrace.SnapShotViews.Performance.TreeViews;
using JetBrains.dotTrace.TreeControl;
using JetBrains.dotTrace.TreeModelApi;
using JetBrains.Lifetimes;
using JetBrains.SourceView.SourceCodeManager;
using JetBrains.SourceView.SourceModel;
using JetBrains.SourceView.SourceServices.Interface;
using JetBrains.SourceView.ViewModels;
using JetBrains.SourceView.ViewModels.ViewModel;
using JetBrains.SourceView.ViewModels.ViewModel.Interface;

namespace JetBrains.dotTrace.Viewer.SourceView
{
  /// <summary>
  /// The source view window: it follows the focused call of the call tree views and shows its
  /// function's source pages as tabs, or, when there is none, why.
  /// </summary>
  [ShellComponent(Instantiation.DemandAnyThreadSafe)]
  public class SourceViewWindow : ISourceCodeView, ISelectedSourceNodeProvider, ISourceCodeRootVm
  {
    private readonly IDataController<SourceNodeInfo> myCurrentNode = DataProviders.Create<SourceNodeInfo>();
    private readonly IDataController<DateTime?> mySnapshotTakenDate = DataProviders.Create<DateTime?>();
    private readonly SourcelessNodeViewModel myErrorPanel = new SourcelessNodeViewModel();

    public SourceViewWindow(ISourceViewTabManager tabManager)
    {
      TabManager = tabManager;
      // The call tree's records name the function only: a call without pages has no code to show.
      myErrorPanel.SetErrorType(TreeNodeType.NoCode);
      // Both visibility flags come from this one provider: the error panel needs a node and no
      // page, so it and the tabs are never visible together, and with no node and no page neither
      // shows.
      var hasPage = tabManager.CurrentSourcePage.ToDataProvider().Transform(page => page != null);
      IsTabManagerVisible = hasPage.Publish();
      IsErrorPanelVisible = myCurrentNode.Combine(hasPage, (node, page) => node != null && !page).Publish();
    }

    public ToolWindowInstance ToolWindowInstance { get; } = new ToolWindowInstance();
    public IProperty<string> Title { get; } = new Property<string>("SourceViewWindow.Title");
    public IDataProvider<SourceNodeInfo> CurrentNode => myCurrentNode;
    public IDataProvider<DateTime?> SnapshotTakenDate => mySnapshotTakenDate;
    public ISourcelessNodeViewModel ErrorPanel => myErrorPanel;
    public IDataNotifier<bool> IsErrorPanelVisible { get; }
    public ISourceViewTabManager TabManager { get; }
    public IDataNotifier<bool> IsTabManagerVisible { get; }

    public void ChangeTitle(string title) => Title.Value = title;

    /// <summary>
    /// Follows the view's focused call while the lifetime lasts.
    /// </summary>
    public void Follow(Lifetime lifetime, CallTreeView view)
    {
      // Events whose isNew flag is false are ignored, so they do not reset the window.
      RowNodeClassifiedEventHandler focused = (node, isNew) =>
      {
        if (isNew) Show(node);
      };
      // Subscribes now and unsubscribes when the lifetime ends, so the handler stays attached for
      // exactly that span.
      lifetime.Bracket(() => view.Control.FocusedNodeChanged += focused, () => view.Control.FocusedNodeChanged -= focused);
      // The handler reacts only to later changes, so the row already focused is shown here at
      // once.
      Show(view.FocusedNode);
    }

    public void Show(IAbstractTreeNode row)
    {
      // A null row, or one whose data is not a performance node, gives null here and clears both
      // the date and the current node.
      var call = row?.Data as PerformanceTreeNodeBase;
      mySnapshotTakenDate.Value = call?.Snapshot.Info.StartTime;
      myCurrentNode.Value = call == null ? null : new SourceNodeInfo(new FunctionSignatureInfo(call.Signature.FullName));
    }
  }
}
