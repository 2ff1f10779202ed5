/*
 * Panel hosting a tree list control whose rows come from a batched tree builder fed by a structure
 * provider and a presenter. Sort order follows the column sort controller: each change hands its
 * comparer to the builder and re-sorts the whole tree in depth, keeping the focused node.
 * Replacing the structure provider rebuilds the builder with the old presenter, then re-sorts and
 * refreshes. Dispose unsubscribes from the controller, deinitializes the builder and disposes the
 * list control.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using JetBrains.Annotations;
using JetBrains.DataFlow;
using JetBrains.dotTrace.TreeControl.TreeControlSupport;
using JetBrains.dotTrace.TreeControl.TreeViewControl.ColumnsSupport;
using JetBrains.dotTrace.TreeModelApi;
using JetBrains.Util.Logging;
using JetBrains.Util.UI;
using Control = System.Windows.Forms.Control;

namespace JetBrains.dotTrace.TreeControl
{
  public abstract class ItemListControlBase<T> : Panel
    where T : class
  {
    [NotNull]
    public readonly TreeControl TreeControl;

    public readonly TreeListControl TreeListControl;

    protected AbstractTreeBuilderBatched<T> _treeBuilder;
    protected readonly IColumnSortController _columnSortController;
    
    protected ItemListControlBase(ITreeStructure<T> structureProvider, ITreeNodePresenter<T> presenter, IColumnsManager manager, IColumnSortController controller, bool suspendInitialize = false)
    {
      _columnSortController = controller;
      _columnSortController.SortColumnChanged += UpdatesNodesOrder;

      TreeControl = new TreeControl(new MultiColumnsTreeNode(), false);
      TreeListControl = new TreeListControl(TreeControl, manager, TreeListControl.HighlightColumnMode.HighlightSortedExceptFirst);

      _treeBuilder = new AbstractTreeBuilderBatched<T>(TreeControl, structureProvider, presenter, true, null, suspendInitialize);

      // The processor is not stored; it stays reachable through the handler it attaches to the
      // tree control's KeyDown event.
      new KeyProcessor(TreeControl);

      InitializeComponent();

      // Runs once at construction so the builder and the existing nodes already use the current
      // comparer.
      UpdatesNodesOrder(null, null);
    }

    public ITreeNodePresenter<T> TreePresenter => _treeBuilder.Presenter;

    public void InitializeTreeBuilder()
    {
      _treeBuilder.InitializeAsync();
    }

    protected override void Dispose(bool disposing)
    {
      if (disposing)
        {
          _columnSortController.SortColumnChanged -= UpdatesNodesOrder;
          _treeBuilder.DeinitializeTreeBuilder();

          TreeListControl.Dispose();
        }

      base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
      SuspendLayout();

      TreeListControl.Dock = DockStyle.Fill;
      Text = Name = "ItemListControlBase";

      Size = new Size(416, 368);
      Controls.Add(TreeListControl);

      ResumeLayout(false);
    }

    private void UpdatesNodesOrder(object sender, EventArgs<IComparer> args)
    {
      var comparer = _columnSortController.CurrentComparer;

      var tree = TreeListControl.TreeControl;

      var focusedNode = (AbstractTreeNode)tree.FocusedNode;

      // The builder gets the comparer before the sort so that later nodes follow the same order.
      _treeBuilder.NodeComparer = comparer;

      tree.StartTransaction();
      tree.Root.SortChildren(comparer, true);
      tree.EndTransaction();

      tree.BeginUpdate();

      // The focused node is read before sorting and set back afterwards. Assigning null first
      // makes the second assignment a change rather than a repeat of the same node.
      tree.FocusedNode = null;
      tree.FocusedNode = focusedNode;

      tree.EndUpdate();
    }

    public void UpdateStructureProvider(ITreeStructure<T> structureProvider)
    {
      var oldPresenter = _treeBuilder.Presenter;

      _treeBuilder.DeinitializeTreeBuilder();
      _treeBuilder = new AbstractTreeBuilderBatched<T>(TreeControl, structureProvider, oldPresenter);

      UpdatesNodesOrder(null, null);
      UpdateStructure();
    }

    protected override void OnGotFocus(EventArgs e)
    {
      base.OnGotFocus(e);

      TreeControl.Focus();
    }

    /// <summary>
    /// This field is static in a generic class, so all instances with the same T share it. Only the
    /// first UpdateStructure among them widens columns.
    /// </summary>
    private static bool isFirstShow = true;

    public void UpdateStructure()
    {
      _treeBuilder.UpdateAll();

      if (isFirstShow)
        {
          UpdateColumnsWidthOnFirstShow();
          isFirstShow = false;
        }
    }

    /// <summary>
    /// Finds the rows with the largest fast width for columns 1 and 2 and measures only those two
    /// rows precisely. It then adds a fifth and never shrinks a column; for example, 100 becomes
    /// 120. Rows with fewer than three columns are skipped.
    /// </summary>
    private void UpdateColumnsWidthOnFirstShow()
    {
      var maxColumn1Width = 0;
      var maxColumn2Width = 0;

      MultiColumnsTreeNode node1 = null;
      MultiColumnsTreeNode node2 = null;

      foreach (var node in TreeControl.Nodes)
      {
        var multiColumnsTreeNode = node as MultiColumnsTreeNode;

        if (multiColumnsTreeNode == null || multiColumnsTreeNode.Columns.Length < 3)
          continue;

        var preferredWidth1 = multiColumnsTreeNode.ColumnPreferredWidthFast(1);
        var preferredWidth2 = multiColumnsTreeNode.ColumnPreferredWidthFast(2);

        if (preferredWidth1 > maxColumn1Width)
        {
          maxColumn1Width = preferredWidth1;
          node1 = multiColumnsTreeNode;
        }

        if (preferredWidth2 > maxColumn2Width)
        {
          maxColumn2Width = preferredWidth2;
          node2 = multiColumnsTreeNode;
        }
      }
      maxColumn1Width = node1 != null ? node1.ColumnPreferredWidth(1) : 0;
      maxColumn2Width = node2 != null ? node2.ColumnPreferredWidth(2) : 0;

      maxColumn1Width += maxColumn1Width / 5; // add 20%
      maxColumn2Width += maxColumn2Width / 5;

      if (TreeListControl.ColumnsManager.Columns.Count >= 3)
      {
        TreeListControl.ColumnsManager.Columns[1].Width = Math.Max(maxColumn1Width, TreeListControl.ColumnsManager.Columns[1].Width);
        TreeListControl.ColumnsManager.Columns[2].Width = Math.Max(maxColumn2Width, TreeListControl.ColumnsManager.Columns[2].Width);
      }
    }
  }
}
