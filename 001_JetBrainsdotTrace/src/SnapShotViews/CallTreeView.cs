/*
 * Builds tree-control rows from a tab's call tree nodes, and rebuilds all of them in Fill when the
 * zero-percent filter, the filtered functions, the gain manager or a fold changes. Add walks the
 * calls depth first, skips filtered names, and puts a folded call's children in its place under
 * the same parent. On a diff tab, Add also pairs each call with the call of the same full name on
 * the other side at the same level. The total time of the roots, kept in myTotal, sets each row's
 * percentage and drives the important-call walker.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using JetBrains.Annotations;
using JetBrains.DataFlow;
using JetBrains.DotTrace.DalInterface.Performance.CallTree;
using JetBrains.dotTrace.SnapShotApi.Components;
using JetBrains.dotTrace.SnapShotApi.Nodes;
using JetBrains.dotTrace.SnapShotViews.Model;
using JetBrains.dotTrace.SnapShotViews.Model.TreeStructures;
using JetBrains.dotTrace.SnapShotViews.Performance.Find;
using JetBrains.dotTrace.SnapShotViews.Performance.TabRoots;
using JetBrains.dotTrace.TreeControl;
using JetBrains.dotTrace.TreeControl.TreeControlSupport;
using JetBrains.dotTrace.TreeModelApi;
using JetBrains.Lifetimes;
using JetBrains.Util.NetFX.Interop.GraphicsContainers;

namespace JetBrains.dotTrace.SnapShotViews.Performance.TreeViews
{
  /// <summary>
  /// A tab's calls in the tree control: a row a call, its callees below it, the longest first; a
  /// diff tab shows the first side's calls with the other side's time beside them. The rows are
  /// made again when the 0% filter, the filtered functions or the time adjustments change, or a call
  /// is folded.
  /// </summary>
  public class CallTreeView : CallTreeViewBase, ISnapshotViewNavigator
  {
    /// <summary>
    /// On a diff tab these are the first side's top calls; otherwise they are the tab's own top
    /// calls. Their summed time is the 100% mark.
    /// </summary>
    private readonly IReadOnlyList<ICallTreeNode<IMeasureNode>> myRoots;
    /// <summary>
    /// Null unless the tab is a diff tab, in which case it holds the second side's top calls,
    /// matched to myRoots by full name.
    /// </summary>
    [CanBeNull] private readonly IReadOnlyList<ICallTreeNode<IMeasureNode>> myOtherRoots;
    /// <summary>
    /// This node is never drawn; its children are the top rows, and Rows and Fill both start from
    /// it.
    /// </summary>
    private readonly CallRowNode myHiddenRoot = new CallRowNode();
    /// <summary>
    /// The sum of the root times in microseconds at the last Fill. A total of zero makes every
    /// percentage 0.00.
    /// </summary>
    private long myTotal;
    private readonly IFiltersManager myFilters;
    /// <summary>
    /// Keyed by a call's first stored node, so a call stays folded across refills.
    /// </summary>
    private readonly HashSet<CallTreeSectionNode> myFolded = new HashSet<CallTreeSectionNode>();
    /// <summary>
    /// When set, calls with zero time are left out at the top level, and lower levels are filtered
    /// through VisibleChildren.
    /// </summary>
    private bool myFilterZeroPercent;

    public CallTreeView(Lifetime lifetime, ITabRoot tabRoot, IFiltersManager filters, SystemModulesSnapshotComponent systemModules)
    {
      var diff = tabRoot as DiffTabRoot;
      myRoots = diff?.First.Roots ?? ((CallTreeTabRoot) tabRoot).Roots;
      myOtherRoots = diff?.Second.Roots;
      Control = new NavigatableTreeControl(myHiddenRoot, false);
      myFilters = filters;
      filters.FilteredFunctions.Change.Advise(lifetime, args =>
      {
        // A change that has no old value does not refill the rows; only later changes to the
        // filtered set do.
        if (args.HasOld) Fill();
      });
      (myRoots.FirstOrDefault() as PerformanceTreeNodeBase)?.Snapshot.ComponentContainer.GetComponent<GainManager>().Changed.Advise(lifetime, _ => Fill());
      filters.FilterZeroPercent.Change.Advise(lifetime, args =>
      {
        // The field is set before Fill because Fill reads it.
        myFilterZeroPercent = args.New;
        Fill();
      });
      // Stops on rows whose call is a performance node outside the system modules.
      UnfilteredNodeWalker = new TreeNodeWalker(n => Call(n) is PerformanceTreeNodeBase call && !systemModules.IsSystemFunction(call.Signature), _ => true);
      // Reads myTotal each time it walks, so it uses the total from the latest Fill.
      InterestedNodeWalker = new TreeNodeWalker(n => Call(n) != null && IsImportant(Call(n), myTotal), _ => true);
      SubtreeRootWalker = new SubtreeRootWalker(Control);
    }

    public NavigatableTreeControl Control { get; }
    public ITreeNodeWalker UnfilteredNodeWalker { get; }
    public ITreeNodeWalker InterestedNodeWalker { get; }
    public ITreeNodeWalker SiblingWalker { get; } = new SiblingWalker();
    public ITreeNodeWalker SubtreeRootWalker { get; }

    public override ICallTreeNode<IMeasureNode> Root => myRoots.FirstOrDefault();
    public override CalleeViewTreeNodeFinderWithThreshold FindProvider { get; } = new CalleeViewTreeNodeFinderWithThreshold();
    public override ISnapshotViewNavigator Navigator => this;
    public override object TreeStructureProvider { get; } = new CalleeTreeStructureProvider();

    /// <summary>
    /// Focuses the first row that stands for the first stored node found.
    /// </summary>
    public void Navigate(CalleeViewTreeNodeFinderWithThreshold finder)
    {
      // Only the first found node is sought. Rows are searched parents first, so the topmost row
      // that holds the node takes focus.
      var found = finder.Found.FirstOrDefault();
      var row = Rows(myHiddenRoot).FirstOrDefault(r => Call(r).GetStorageNodes().Contains(found));
      if (row != null) FocusedNode = row;
    }

    /// <summary>
    /// Yields each row before its own subrows, whether or not the row is expanded.
    /// </summary>
    private static IEnumerable<AbstractTreeNode> Rows(AbstractTreeNode parent) =>
      parent.Children.Cast<AbstractTreeNode>().SelectMany(r => new[] {r}.Concat(Rows(r)));

    /// <summary>
    /// Focusing a row expands the rows above it.
    /// </summary>
    public override IAbstractTreeNode FocusedNode
    {
      get => Control.FocusedNode;
      set
      {
        // Expands every ancestor up to the hidden root so that the focused row can be seen.
        for (var parent = (value as AbstractTreeNode)?.Parent; parent != null; parent = parent.Parent) parent.Expanded = true;
        Control.FocusedNode = (AbstractTreeNode) value;
      }
    }

    public override void Fold(ICallTreeNode<IMeasureNode> call)
    {
      // The first stored node keys the fold. Fill then puts the call's children into its parent in
      // place of the call's own row.
      myFolded.Add(call.GetStorageNodes()[0]);
      Fill();
    }

    [CanBeNull]
    private static ICallTreeNode<IMeasureNode> Call(IAbstractTreeNode node) => node?.Data as ICallTreeNode<IMeasureNode>;

    private void Fill()
    {
      // The total is summed before any row is built so that every Text uses the new value; for
      // example, roots of 3000 µs and 1000 µs give 4000.
      myTotal = myRoots.Sum(r => r.Measure.TimeMicroseconds);
      // Clearing and refilling the rows both happen inside one control transaction.
      Control.StartTransaction();
      myHiddenRoot.FlushChildren();
      Add(myHiddenRoot, myRoots.Where(r => !myFilterZeroPercent || r.Measure.TimeMicroseconds > 0), myOtherRoots);
      myHiddenRoot.Expanded = true;
      Control.EndTransaction();
      // After each refill the first top row takes focus, or nothing does if every root was
      // filtered out.
      Control.FocusedNode = myHiddenRoot.Children.Count > 0 ? myHiddenRoot.Children[0] : null;
    }

    private void Add(CallRowNode parent, IEnumerable<ICallTreeNode<IMeasureNode>> calls, [CanBeNull] IReadOnlyList<ICallTreeNode<IMeasureNode>> others)
    {
      foreach (var call in calls)
      {
        var name = (call as PerformanceTreeNodeBase)?.Signature.FullName;
        // A filtered function loses its row and its whole subtree.
        if (myFilters.FilteredFunctions.Value.Contains(name)) continue;
        if (myFolded.Contains(call.GetStorageNodes()[0]))
        {
          // A folded call gets no row of its own; its visible children are added to the same
          // parent and matched against the same other-side list.
          Add(parent, VisibleChildren(call, myFilterZeroPercent), others);
          continue;
        }
        var row = (CallRowNode) parent.AddChild();
        row.Data = call;
        // Matches by full name at this level only; if there is no match, the other side's time
        // shows as 0 ms.
        var other = others?.FirstOrDefault(o => (o as PerformanceTreeNodeBase)?.Signature.FullName == name);
        row.Text = Text(call, name) + (others == null ? "" : $" vs {Milliseconds(other)} ms");
        // On a diff tab, an unmatched call's children get an empty other-side list, so they all
        // show 0 ms; outside a diff tab, null keeps the "vs" text off.
        Add(row, VisibleChildren(call, myFilterZeroPercent), others == null ? null : other?.GetChildren().ToList() ?? new List<ICallTreeNode<IMeasureNode>>());
      }
    }

    /// <summary>
    /// With myTotal at 4000 and a call of 1000 µs this reads 25.00%, and a total of 0 gives 0.00%.
    /// </summary>
    private string Text(ICallTreeNode<IMeasureNode> call, string name) =>
      $"{(myTotal == 0 ? 0 : 100.0 * call.Measure.TimeMicroseconds / myTotal):0.00}% {name} - {Milliseconds(call)} ms, {call.Measure.Calls} calls";

    /// <summary>
    /// Converts microseconds to milliseconds with at most three decimals: 1500 gives 1.5, and a
    /// null call gives 0.
    /// </summary>
    private static string Milliseconds([CanBeNull] ICallTreeNode<IMeasureNode> call) => ((call?.Measure.TimeMicroseconds ?? 0) / 1000.0).ToString("0.###");

    /// <summary>
    /// A row that draws its text.
    /// </summary>
    private sealed class CallRowNode : TreeViewRowNode
    {
      public string Text = "";

      public override string ToString() => Text;

      /// <summary>
      /// Makes AddChild return a CallRowNode, which the cast in Add relies on.
      /// </summary>
      public override AbstractTreeNode CreateChild() => new CallRowNode();

      protected override int ContentPreferredWidth => System.Windows.Forms.TextRenderer.MeasureText(Text, TreeControl.Font).Width;
      /// <summary>
      /// Estimates seven pixels per character instead of measuring the text.
      /// </summary>
      protected override int ContentPreferredWidthFast => Text.Length * 7;

      protected override void DrawContent(Rectangle bounds, IGraphicsContainer gc)
      {
        using (var brush = new SolidBrush(GetForeColor()))
          gc.Graphics.DrawString(Text, TreeControl.Font, brush, bounds.Location);
      }

      public override bool HasImage => false;
      public override bool HasMouse { get; protected set; }
      public override Point MouseLocation { get; protected set; }
    }
  }
}
