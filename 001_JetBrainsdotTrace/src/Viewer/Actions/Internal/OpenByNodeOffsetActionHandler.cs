/*
 * Opens a new callee tree tab rooted at the call tree node found at a user-given section offset.
 * Update enables the action while a snapshot is present. The public Execute prompts for
 * "offset/section", parses a hex offset and a decimal section, and loads that node. The private
 * Execute overload wraps the node as a tree node and checks that a tab root can be built for it
 * against the current view's root. It then opens the tab selected and focused.
 */
using System.Globalization;
using JetBrains.Application.Components;
using JetBrains.Application.DataContext;
using JetBrains.Application.UI.ActionsRevised.Menu;
using JetBrains.Application.UI.Actions;
using JetBrains.DotTrace.DalInterface.Performance.CallTree;
using JetBrains.dotTrace.SnapShotApi.Nodes;
using JetBrains.dotTrace.SnapShotApi.Performance;
using JetBrains.dotTrace.SnapShotViews.Performance;
using JetBrains.dotTrace.SnapShotViews.Model;
using JetBrains.dotTrace.SnapShotViews.Performance.PerformanceTab;
using JetBrains.dotTrace.SnapShotViews.Performance.TreeViews;
using JetBrains.dotTrace.ViewingServices.Persistence;
using JetBrains.Util;
using JetBrains.UI.Controls.Dialogs;

namespace JetBrains.dotTrace.Viewer.Actions.Internal
{
  [ActionAttribute("Open Node by Offset", Id = 5428), Application.UI.ActionSystem.ActionsRevised.Menu.InternalActionAttribute]
  public class OpenByNodeOffsetActionHandler : IExecutableAction
  {
    public bool Update(IDataContext context, ActionPresentation presentation, DelegateUpdate nextUpdate)
    {
      return context.GetData<PerformanceSnapshot>(SnapShotApi.Performance.DataConstants.Snapshot) != null;
    }

    public void Execute(IDataContext context, DelegateExecute nextExecute)
    {
      PromptWinForm form = context.GetComponent<PromptWinFormHelper>().GetForm("Find Function by Section Offset", "Offset/Section", string.Empty,
                                                                              s => s.Length <= 0 ? "The string must not be empty." : null);
      if (form.ShowDialog())
      {
        string[] parts = form.Value.Split('/');
        // An error is raised only for fewer than two parts, so in "1A2F/3/4" the third part is
        // ignored. "1A2F/3" gives offset 6703 in section 3.
        if (parts.Length < 2)
        {
          MessageBox.ShowError("Parameters are not parseable");
          return;
        }
        long offset;
        int section;
        bool offsetParsed = long.TryParse(parts[0], NumberStyles.HexNumber, null, out offset);
        bool sectionParsed = int.TryParse(parts[1], out section);
        if (!offsetParsed || !sectionParsed)
        {
          MessageBox.ShowError("Parameters are not parseable");
          return;
        }

        PerformanceSnapshot snapshot = context.GetData<PerformanceSnapshot>(SnapShotApi.Performance.DataConstants.Snapshot);
        if (snapshot == null)
          return;
        CallTreeSectionOffset sectionOffset = CallTreeSectionOffset.Construct(offset, section);
        CallTreeSectionNode node = snapshot.LoadFunctionNode(sectionOffset);
        Execute(node, context);
      }
    }

    /// <summary>
    /// Returns without a message when the snapshot, the view or the ITabRootBuilder is missing, or
    /// when the builder refuses the node. CanCreateCallTreeNodeTabRoot is checked first, so
    /// CreateCallTreeNodeTabRoot is only called for nodes the builder accepts.
    /// </summary>
    private static void Execute(CallTreeSectionNode node, IDataContext context)
    {
      PerformanceSnapshot snapshot = context.GetData<PerformanceSnapshot>(SnapShotApi.Performance.DataConstants.Snapshot);
      var view = context.GetData<ISnapshotView>(PerformanceDataConstants.SnapshotView);
      if (snapshot == null || view == null)
        return;

      PerformanceTabTracker performanceTabTracker = snapshot.ComponentContainer.GetComponent<PerformanceTabTracker>();
      ITabRootBuilder tabRootBuilder = snapshot.ComponentContainer.GetComponent<ITabRootBuilder>();
      var treeNode = SnapshotTreeNode.CreateNode(new[] { node }, snapshot);
      if (tabRootBuilder == null)
        return;
      if (!tabRootBuilder.CanCreateCallTreeNodeTabRoot(treeNode))
        return;
      var tabRoot = tabRootBuilder.CreateCallTreeNodeTabRoot(treeNode, view.Root, view, false);

      // If the builder returns a null root, no tab is opened.
      if (tabRoot != null)
        performanceTabTracker.CreateTab(tabRoot, ViewType.CalleeTree, selectTab:true, setFocus: true);
    }
  }
}
