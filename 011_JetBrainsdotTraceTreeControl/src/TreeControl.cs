/*
 * Hosts a scrollable tree whose rows are a flat list of nodes rebuilt from the root node, and
 * paints only the rows that fall inside the visible area. Offsets are kept in pixels, while the
 * two scrollbars run on a fixed large integer range; the code converts between the two in both
 * directions and detaches the scrollbar handlers while it writes a value back, so the conversion
 * does not loop. Row rebuilding waits inside nested StartTransaction/EndTransaction pairs, and
 * painting waits inside BeginUpdate/EndUpdate pairs. Background renderers draw under each node and
 * outer renderers draw over it afterwards. Mouse, focus, tooltip and context-menu input are routed
 * to the node under the pointer and to the renderers that react to it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using System.Windows.Forms;
using JetBrains.Annotations;
using JetBrains.Application.UI.Controls;
using JetBrains.Application.UI.Tooltips;
using JetBrains.DataStructures;
using JetBrains.Diagnostics;
using JetBrains.dotTrace.TreeControl.TreeControlRenderers;
using JetBrains.dotTrace.TreeControl.TreeControlSupport;
using JetBrains.dotTrace.TreeControl.TreeViewControl.ColumnsSupport;
using JetBrains.dotTrace.TreeModelApi;
using JetBrains.Interop.WinApi;
using JetBrains.Lifetimes;
using JetBrains.UI.Controls;
using JetBrains.UI.Utils;
using JetBrains.Util;
using JetBrains.Util.Interop;
using JetBrains.Util.Logging;
using JetBrains.Util.Media;
using JetBrains.Util.NetFX.Interop;
using JetBrains.Util.NetFX.Interop.GraphicsContainers;
using JetBrains.Util.RichText;

namespace JetBrains.dotTrace.TreeControl
{
    public class TreeControl : Control, IAbstractTree, ITooltipProvider, IRenderersContainer
    {
        /// <summary>
        /// Both scrollbars are child controls docked to the right and bottom edges, so the
        /// ClientSize property below subtracts their thickness while they are visible.
        /// </summary>
        private readonly HScrollBar myHScrollBar;
        private readonly VScrollBar myVScrollBar;

        /// <summary>
        /// The stub root: either the caller's node itself or, when RootVisible is set, a wrapper
        /// whose only child is the caller's node.
        /// </summary>
        private AbstractTreeNode myRootNode;
        private AbstractTreeNode _focusedNode;
        /// <summary>
        /// Horizontal scroll position in pixels, from 0 up to about _maxNodeWidth.
        /// </summary>
        private int _hOffset;
        /// <summary>
        /// Widest row in pixels, set by BestFitTreeRows or VirtualWidth; it drives the horizontal
        /// scrollbar range.
        /// </summary>
        private int _maxNodeWidth;
        /// <summary>
        /// Nesting depth of BeginUpdate calls; painting and Refresh are skipped while it is above
        /// zero.
        /// </summary>
        private int _painterUpdateDepth;
        private int _rowFixedHeight;
        /// <summary>
        /// Nesting depth of StartTransaction calls; UpdateRows and BestFitTreeRows do nothing while
        /// it is above zero.
        /// </summary>
        private int _transactionLevelDepth;
        /// <summary>
        /// Vertical scroll position in pixels, from 0 up to VerticalLength.
        /// </summary>
        private int _vOffset;
        /// <summary>
        /// Drawn under each node, in list order; it starts with one default renderer.
        /// </summary>
        private readonly List<ITreeControlNodeRenderer> myBackgroundRenderers;
        /// <summary>
        /// Drawn over each node after all nodes are painted. New renderers are inserted at the
        /// front.
        /// </summary>
        private readonly List<ITreeControlNodeRenderer> myOuterNodeRenderers;
        /// <summary>
        /// Invoked with the Graphics after the base background is painted, unless painting is
        /// suspended.
        /// </summary>
        public PaintBackgroundDelegate PaintBackground;
        
        private const int WM_SETREDRAW = 11;
        /// <summary>
        /// Flat list of rows produced by the last UpdateRows. Entry 0 is never drawn, and row i
        /// sits at y = (i - 1) * RowHeight - VertOffset.
        /// </summary>
        private TreeNodesCollection _processedNodes = TreeNodesCollection.Empty;

        [DllImport("user32.dll")]
        private static extern int SendMessage(IntPtr hWnd, int wMsg, bool wParam, int lParam);

        public event EventHandler<ContextMenuEventArgs> ContextMenuRequested;
        public event EventHandler HorizOffsetChanged;
        public event EventHandler VertOffsetChanged;
        public event RowNodeClassifiedEventHandler FocusedNodeChanged;
        public event ExpandedChangedHandler ExpandedChanged;

        /// <summary>
        /// These two events start with empty handlers, so they are raised below without a null
        /// check.
        /// </summary>
        public event EventHandler ProcessedNodesChanged = (c, e) => { };
        public event RowNodeEventHandler NodeDoubleClicked = c => { };

        /// <summary>
        /// Node that received the last OnMouseEnter, kept so that it gets OnMouseLeave once the
        /// pointer moves to another node.
        /// </summary>
        private AbstractTreeNode myLastHoverNode;


		/// <summary>
		/// With rootVisible set, the caller's node is wrapped as the only child of a new stub node,
		/// so the node itself becomes row 1 and Root returns it.
		/// </summary>
		public TreeControl(AbstractTreeNode node, bool rootVisible = false)
        {
            RootVisible = rootVisible;

            this.myVScrollBar = new VScrollBarDynDpi();
            this.myHScrollBar = new HScrollBarDynDpi();
            SetStyle(ControlStyles.DoubleBuffer, true);
            Text = Name = "TreeControl";
            myBackgroundRenderers = new List<ITreeControlNodeRenderer>() {new DefaultBackgroundNodeRenderer()};
            myOuterNodeRenderers = new List<ITreeControlNodeRenderer>();

            myVScrollBar.Minimum = 0;
			// Both scrollbars use the same fixed large range. Pixel offsets are scaled into it and
			// out of it, so the thumb position does not depend on content size.
			myVScrollBar.Maximum = 214748364;
            myVScrollBar.ValueChanged += OnVScrollBarValueChanged;
            myVScrollBar.VisibleChanged += OnScrollBarVisibleChanged;
            myVScrollBar.Dock = DockStyle.Right;

            myHScrollBar.Minimum = 0;
            myHScrollBar.Maximum = 214748364;
            myHScrollBar.ValueChanged += OnHScrollBarValueChanged;
            myHScrollBar.VisibleChanged += OnScrollBarVisibleChanged;
            myHScrollBar.Dock = DockStyle.Bottom;

            this.SizeChanged += OnSizeChanged;
            _maxNodeWidth = ClientSize.Width;

            BackColor = Color.White;
            Controls.Add(myVScrollBar);
            Controls.Add(myHScrollBar);
            UpdateVScrollBar();
            UpdateHScrollBar();

            // The transaction stops any row rebuild while the root is being set; EndTransaction
            // then builds the rows once.
            StartTransaction();
            if (RootVisible)
            {
                myRootNode = new PresentableTreeNode();
                myRootNode.TreeControl = this;
                myRootNode.CommitChild(node);
                myRootNode.Expanded = true;
                // CommitChild attaches the node to the stub, and the parent is cleared again
                // afterwards, so the node still reports no parent.
                node.Parent = null;
            }
            else
            {
                myRootNode = node;
                myRootNode.TreeControl = this;
            }

            // Each rebuild of the processed list changes the content height, so the vertical
            // scrollbar is resized after every rebuild.
            ProcessedNodesChanged += delegate { UpdateVScrollBar(); };

            EndTransaction();

            Focus();
		}

		/// <summary>
		/// Row height is the menu font height at the given DPI. Scrollbar thickness is scaled by
		/// the ratio of the current DPI to the boot DPI; for example, a 17-pixel bar at 144 DPI
		/// over a boot DPI of 96 gives (int)25.5 = 25.
		/// </summary>
		public void OnDpiChange(DpiResolution dpiValue) {
			var font = new JetFont(System.Windows.SystemFonts.MenuFontFamily.Source, System.Windows.SystemFonts.MenuFontSize, JetFontEx.ToJetFontStyles((System.Windows.SystemFonts.MenuFontWeight, System.Windows.SystemFonts.MenuFontStyle)));
            _rowFixedHeight = (int) Math.Round(font.ToWindowsFormsFont(dpiValue).GetHeight());
			myVScrollBar.Width = (int) (SystemInformation.VerticalScrollBarWidth * DpiResolutions.FromWindowsFormsControl(this).DpiX / DpiUtil.BootTimeStaticDpi.DpiX);
			myHScrollBar.Height = (int) (SystemInformation.HorizontalScrollBarHeight * DpiResolutions.FromWindowsFormsControl(this).DpiY / DpiUtil.BootTimeStaticDpi.DpiY);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // The row list is cleared before the stub root drops its children.
                _processedNodes.ClearAll();
                _processedNodes = null;
                myRootNode.FlushChildren();
                myRootNode = null;
            }
            base.Dispose(disposing);
        }

        // Properties -------------------------
        public bool RootVisible { get; }

        /// <summary>
        /// The rows that intersect the area left free by the visible scrollbars.
        /// </summary>
        public TreeNodesCollection VisibleNodes
        {
            get { return GetVisibleNodes(ClientRectangle); }
        }

        public TreeNodesCollection Nodes
        {
            get { return _processedNodes; }
        }

        /// <summary>
        /// The stub root, which is the node that was passed in unless RootVisible added a wrapper.
        /// </summary>
        internal AbstractTreeNode StubRoot
        {
            get { return myRootNode; }
        }

        public int RowHeight
        {
            get { return _rowFixedHeight; }
        }

        public Rectangle ClientRectangle
        {
            get { return new Rectangle(Point.Empty, ClientSize); }
        }

        public HScrollBar HScrollBar
        {
            get { return myHScrollBar; }
        }

        /// <summary>
        /// Content height in pixels, for Count - 1 rows because entry 0 is not drawn. For example,
        /// 101 entries with 20-pixel rows give 2000.
        /// </summary>
        private int VerticalLength
        {
            get { return (_processedNodes.Count - 1) * _rowFixedHeight; }
        }

        /// <summary>
        /// The control size minus the thickness of each scrollbar that is currently visible, never
        /// below zero. Hit-testing, visibility and scrollbar sizing all use this rather than the
        /// full size.
        /// </summary>
        public Size ClientSize
        {
            get { return new Size(Math.Max(0, myVScrollBar.Visible
                                                                      ? Width - myVScrollBar.Width
                                                                      : Width),
                                              Math.Max(0, myHScrollBar.Visible
                                                                      ? Height - myHScrollBar.Height
                                                                      : Height));
            }
        }

        public AbstractTreeNode FocusedNode
        {
            get { return _focusedNode; }
            set
            {   
                // The stub root can never take focus. Assigning it is ignored, and the current
                // focus is kept.
                if (value == myRootNode) return;
                
                if (_focusedNode != value)
                {
                    // The old node loses focus and its event is raised before the new node is
                    // focused, so handlers see at most one focused node at a time.
                    AbstractTreeNode oldNode = _focusedNode;
                    _focusedNode = value;
                    if (oldNode != null)
                    {
                        oldNode.Focused = false;
                        FocusedNodeChanged?.Invoke(oldNode, false);
                    }

                    if (value != null)
                    {
                        value.Focused = true;
                        FocusedNodeChanged?.Invoke(value, true);
                    }
                }
            }
        }

        public AbstractTreeNode Root => RootVisible
                                            ? myRootNode.Children[0]
                                            : myRootNode;

        public int HorizOffset
        {
            get { return _hOffset; }
            set
            {
                // If the offset already lies beyond the known width, the clamp limit is raised to
                // just past it so the current offset stays valid; a width of 0 is divided as 1
                // below, so the division never divides by zero.
                long maxWidth = _maxNodeWidth;
                if (_hOffset > maxWidth)
                {
                    maxWidth = _hOffset + 1;
                }

                // Clamped to 0..maxWidth. For example, with a width of 500, an assigned 700
                // becomes 500 and the scrollbar gets Maximum * 500 / 500 = Maximum. An assigned
                // 250 puts the thumb halfway.
                int newOffset = (int) Math.Min(Math.Max(value, 0), maxWidth);
                bool offsetChanged = newOffset != _hOffset;
                _hOffset = newOffset;

                // The handler is detached while the value is written back, so the scrollbar does
                // not recompute _hOffset from the rounded scaled value.
                myHScrollBar.ValueChanged -= OnHScrollBarValueChanged;
                myHScrollBar.Value = (int) ((long) myHScrollBar.Maximum * _hOffset / Math.Max(maxWidth, 1));
                myHScrollBar.ValueChanged += OnHScrollBarValueChanged;

                if (offsetChanged)
                {
                    HorizOffsetChanged?.Invoke(this, EventArgs.Empty);
                    Invalidate();
                }
            }
        }

        public int VertOffset
        {
            get { return _vOffset; }
            set
            {
                long maxHeight = VerticalLength;

                // Clamped to 0..VerticalLength. For example, with a content height of 2000, an
                // assigned 2500 becomes 2000 and the thumb goes to Maximum.
                int newOffset = (int) Math.Min(Math.Max(value, 0), maxHeight);
                bool offsetChanged = newOffset != _vOffset;
                _vOffset = newOffset;

                // With no scrollable height the scrollbar is left unchanged, which also keeps zero
                // out of the division.
                if (maxHeight > 0)
                {
                    myVScrollBar.ValueChanged -= OnVScrollBarValueChanged;
                    myVScrollBar.Value = (int) ((long) myVScrollBar.Maximum * _vOffset / maxHeight);
                    myVScrollBar.ValueChanged += OnVScrollBarValueChanged;
                }

                if (offsetChanged)
                {
                    VertOffsetChanged?.Invoke(this, EventArgs.Empty);
                    Invalidate();
                }
            }
        }

        /// <summary>
        /// Setting a different width resizes the horizontal scrollbar, which may hide it and reset
        /// the offset to 0.
        /// </summary>
        public int VirtualWidth
        {
            get { return _maxNodeWidth; }
            set
            {
                if (_maxNodeWidth != value)
                {
                    _maxNodeWidth = value;
                    UpdateHScrollBar();
                }
            }
        }

        // Events -------------------------

        private void OnHScrollBarValueChanged(object sender, EventArgs e)
        {
            // Converts the thumb position back to pixels. For example, with a width of 2000, a
            // value at half of Maximum gives _hOffset = 1000.
            long maxWidth = _maxNodeWidth;
            _hOffset = (int) (maxWidth * myHScrollBar.Value / myHScrollBar.Maximum);
            UpdateHScrollBar();

            HorizOffsetChanged?.Invoke(this, EventArgs.Empty);
            Invalidate();
        }

        private void OnVScrollBarValueChanged(object sender, EventArgs e)
        {
            // The vertical scrollbar is refreshed before the offset is derived, so a scrollbar
            // that becomes hidden resets the offset first and the new value is then read.
            UpdateVScrollBar();
            long maxHeight = VerticalLength;
            _vOffset = (int) (maxHeight * myVScrollBar.Value / myVScrollBar.Maximum);

            VertOffsetChanged?.Invoke(this, EventArgs.Empty);
            Invalidate();
        }

        


        private void OnSizeChanged(object sender, EventArgs eventArgs)
        {
            // The base resize handling runs first, then the scrollbars are resized and the whole
            // control is repainted.
            base.OnResize(eventArgs);
            UpdateScrollBars();
            Invalidate();
        }

        /// <summary>
        /// Re-projects both pixel offsets onto the scrollbars, then decides again which scrollbars
        /// are shown. The content size is floored at 10, so the division is never by zero.
        /// </summary>
        public void UpdateScrollBars()
        {
            myHScrollBar.ValueChanged -= OnHScrollBarValueChanged;
            int maxWidthMax = Math.Max(10, _maxNodeWidth);
            int newhOffset = (int) ((long) _hOffset * myHScrollBar.Maximum / maxWidthMax);
            if (myHScrollBar.Value != newhOffset)
            {
                myHScrollBar.Value = newhOffset;
            }

            myHScrollBar.ValueChanged += OnHScrollBarValueChanged;

            // The vertical handler stays attached, so assigning Value below triggers
            // OnVScrollBarValueChanged, which derives _vOffset again from the clamped value.
            int maxHeightMax = Math.Max(10, VerticalLength);
            int newvOffset = (int) ((long) _vOffset * myVScrollBar.Maximum / maxHeightMax);
            // Keeps the thumb from running past the end: Value plus LargeChange may not exceed
            // Maximum.
            if ((long) myVScrollBar.LargeChange + newvOffset > myVScrollBar.Maximum)
            {
                newvOffset = myVScrollBar.Maximum - myVScrollBar.LargeChange;
            }
            if (newvOffset < 0) newvOffset = 0;
            if (myVScrollBar.Value != newvOffset)
            {
                myVScrollBar.Value = newvOffset;
            }

            // Both scrollbars are hidden first, so visibility is decided again against the full
            // control size. The vertical scrollbar is decided first, and the horizontal one then
            // sees the width it leaves free.
            myHScrollBar.Hide();
            myVScrollBar.Hide();

            UpdateVScrollBar();
            UpdateHScrollBar();

            TreeAlignment.NavigateHorizontaly(this);
        }

        /// <summary>
        /// Shows the scrollbar only when the content is wider than the client area. The thumb size
        /// is the visible fraction of the range; for example, 2000-pixel content in a 500-pixel
        /// view gives LargeChange = Maximum / 4.
        /// </summary>
        private void UpdateHScrollBar()
        {
            long maxWidth = _maxNodeWidth;
            if (maxWidth <= 10)
            {
                maxWidth = 10;
            }
            if (maxWidth <= ClientSize.Width)
            {
                myHScrollBar.Hide();
                // When everything fits there is nothing to scroll, so the offset snaps back to 0
                // and listeners are told.
                if (_hOffset != 0)
                {
                    _hOffset = 0;
                    HorizOffsetChanged?.Invoke(this, EventArgs.Empty);
                }
            }
            else
            {
                myHScrollBar.Show();
                myHScrollBar.LargeChange = (int) ((long) myHScrollBar.Maximum * ClientSize.Width / maxWidth);
                if ((long) myHScrollBar.LargeChange + myHScrollBar.Value > myHScrollBar.Maximum)
                {
                    myHScrollBar.Value = myHScrollBar.Maximum - myHScrollBar.LargeChange;
                }
                // One arrow click moves a thirtieth of the range, whatever the content width.
                myHScrollBar.SmallChange = myHScrollBar.Maximum/30;
                
            }
        }

        /// <summary>
        /// Same scheme as the horizontal scrollbar, except that SmallChange equals the share of one
        /// row, so one arrow click scrolls one row.
        /// </summary>
        private void UpdateVScrollBar()
        {
            long maxHeight = VerticalLength;
            if (maxHeight <= 10)
            {
                maxHeight = 10;
            }
            if (maxHeight <= ClientSize.Height)
            {
                myVScrollBar.Hide();
                if (_vOffset != 0)
                {
                    _vOffset = 0;
                    VertOffsetChanged?.Invoke(this, EventArgs.Empty);
                }
            }
            else
            {
                myVScrollBar.Show();
                myVScrollBar.LargeChange = (int) ((long) myVScrollBar.Maximum * ClientSize.Height / maxHeight);
                if ((long) myVScrollBar.LargeChange + myVScrollBar.Value > myVScrollBar.Maximum)
                {
                    myVScrollBar.Value = myVScrollBar.Maximum - myVScrollBar.LargeChange;
                }
                myVScrollBar.SmallChange = (int) ((long) myVScrollBar.Maximum * _rowFixedHeight / maxHeight);
            }
        }

        private void UpdateScrollbarsSize()
        {
        }

        private void OnScrollBarVisibleChanged(object sender, EventArgs e)
        {
            UpdateScrollbarsSize();
        }

        IAbstractTreeNode IAbstractTree.Root
        {
            get { return Root; }
        }


        /// <summary>
        /// Calls nest. Only the EndTransaction that brings the depth back to zero rebuilds the
        /// rows, so several node changes cause a single rebuild.
        /// </summary>
        public void StartTransaction() { _transactionLevelDepth++; }
        public void EndTransaction()
        {
            _transactionLevelDepth--;
            UpdateRows();
        }

        /// <summary>
        /// At depth zero the row list is rebuilt from the tree, the content width is fitted,
        /// listeners are told through ProcessedNodesChanged (which also resizes the vertical
        /// scrollbar), and the control is repainted.
        /// </summary>
        public void UpdateRows()
        {
            if (_transactionLevelDepth == 0)
            {
                var stateUpdater = new NodeStateUpdater(this);
                stateUpdater.Execute();
                _processedNodes = stateUpdater.ProcessedNodes;
                BestFitTreeRows();
                ProcessedNodesChanged(this, null);
                Invalidate();
            }
        }

        /// <summary>
        /// Appended, so it paints after, and therefore over, the renderers already in the list. The
        /// same renderer can be added more than once.
        /// </summary>
        public void AddTopBackgroundRenderer([NotNull] ITreeControlNodeRenderer renderer)
        {
            if (renderer == null) throw new ArgumentNullException(nameof(renderer));
            
            myBackgroundRenderers.Add(renderer);
        }

        // ReSharper disable once UnusedMember.Global
        public bool HasTopBackRenderer([NotNull] ITreeControlNodeRenderer renderer)
        {
            if (renderer == null) throw new ArgumentNullException(nameof(renderer));
            
            return myBackgroundRenderers.Contains(renderer);
        }

        public void RemoveBackgroundRenderer([NotNull] ITreeControlNodeRenderer renderer)
        {
            if (renderer == null) throw new ArgumentNullException(nameof(renderer));
            myBackgroundRenderers.Remove(renderer);
        }

        /// <summary>
        /// Inserted at the front only if absent. The newest renderer paints first among the outer
        /// renderers and takes the rightmost slot in GetOuterNodeRenderersBounds.
        /// </summary>
        public void AddTopOuterNodeRenderer([NotNull] ITreeControlNodeRenderer renderer)
        {
            if(renderer == null) throw new ArgumentNullException(nameof(renderer));
            if (!myOuterNodeRenderers.Contains(renderer))
            {
                myOuterNodeRenderers.Insert(0, renderer);
            }
        }

        public void RemoveTopOuterNodeRenderer([NotNull] ITreeControlNodeRenderer renderer)
        {
            if(renderer == null) throw new ArgumentNullException(nameof(renderer));
            myOuterNodeRenderers.Remove(renderer);
        }

        /// <summary>
        /// The node under the point supplies the tooltip if it can. Otherwise the outer renderers
        /// are asked, and the last one in list order that returns a tooltip wins, because the loop
        /// does not stop at the first.
        /// </summary>
        async Task<ITooltipInfo> ITooltipProvider.GetTooltipAsync(Lifetime lifetime, JetPhysicalPoint point)
        {
            var nodeFromPoint = GetNodeFromPoint(point.ToWinFormsPoint());

            ITooltipInfo tooltipInfo = null;
            if (nodeFromPoint is ITooltipProvider provider)
            {
                tooltipInfo = await provider.GetTooltipAsync(lifetime, point);
            }

            if (tooltipInfo == null)
            {
                foreach (var outerNodeRenderer in myOuterNodeRenderers)
                {
                    var toolTip = outerNodeRenderer.GetToolTip(nodeFromPoint);
                    if (toolTip != null)
                    {
                        tooltipInfo = toolTip;
                    }
                }
            }

            if (tooltipInfo != null && !tooltipInfo.HitTestToolArea(PointToClient(MousePosition).ToAvalonPoint96().ToJetPoint()))
            {
                // hit from window border, used invisible tooltips resize window, heuristic
                return null;
            }

            return tooltipInfo;
        }

        /// <summary>
        /// Losing focus repaints the focused node so that its focus look can change.
        /// </summary>
        protected override void OnLostFocus(EventArgs e)
        {
            base.OnLostFocus(e);
            FocusedNode?.Invalidate();
        }

        protected override void OnGotFocus(EventArgs e)
        {
            base.OnGotFocus(e);
            FocusedNode?.Invalidate();
        }

        /// <summary>
        /// Hit-test by row: bounds start at -HorizOffset and are at least as wide as the control,
        /// so in practice only the vertical position selects the row.
        /// </summary>
        public AbstractTreeNode GetNodeFromPoint(Point p)
        {
            return VisibleNodes.Cast<AbstractTreeNode>().FirstOrDefault(node => GetNodeBounds(node).Contains(p));
        }

        /// <summary>
        /// Like GetNodeFromPoint, but the bounds start at x = 0 and cover the visible width plus
        /// the offset.
        /// </summary>
        private AbstractTreeNode GetNodeFromPointClient(Point p)
        {
            return VisibleNodes.Cast<AbstractTreeNode>().FirstOrDefault(node => GetNodeBoundsClient(node).Contains(p));
        }

        /// <summary>
        /// Works out the row range from the offset. For example, with VertOffset 45, 20-pixel rows
        /// and a clip of 0..100: first = 45 / 20 + 1 = 3 and last = (45 + 100 + 19) / 20 = 8, so
        /// entries 3 to 8 are returned, capped at Count - 1. Entry 2 ends at y = -5 and is skipped.
        /// </summary>
        public TreeNodesCollection GetVisibleNodes(Rectangle clientRect)
        {
            int firstVisible = Math.Max(0, (_vOffset + clientRect.Top)/_rowFixedHeight) + 1;
            int lastVisible = Math.Min((_vOffset + clientRect.Bottom + _rowFixedHeight - 1)/_rowFixedHeight, _processedNodes.Count - 1);
            if (lastVisible >= firstVisible)
            {
                
                var arrayList = new ArrayList(lastVisible - firstVisible + 1);
                for (int i = firstVisible; i <= lastVisible; i++)
                {
                    arrayList.Add(_processedNodes[i]);
                }
                return new TreeNodesCollection(arrayList);
            }
            return TreeNodesCollection.Empty;
        }

        public AbstractTreeNode NodeByIndex(int index)
        {
            return _processedNodes[index];
        }

        /// <summary>
        /// NodeIndex is the same index that NodeByIndex uses in the processed list.
        /// </summary>
        public int IndexByNode(AbstractTreeNode node)
        {
            return node.NodeIndex;
        }

        /// <summary>
        /// A full-width row shifted left by the horizontal offset; its top follows the row formula
        /// above. The long arithmetic keeps large indexes from overflowing before the offset is
        /// subtracted.
        /// </summary>
        public Rectangle GetNodeBounds(AbstractTreeNode node)
        {
            return new Rectangle(
                -_hOffset,
                (int) ((long) (node.NodeIndex - 1) * _rowFixedHeight - _vOffset),
                Math.Max(Width, VirtualWidth),
                _rowFixedHeight);
        }

        private Rectangle GetNodeBoundsClient(AbstractTreeNode node)
        {
            return new Rectangle(
                0,
                (int) ((long) (node.NodeIndex - 1) * _rowFixedHeight - _vOffset),
                ClientSize.Width + _hOffset,
                _rowFixedHeight
                );
        }

        public void InvalidateNode(AbstractTreeNode treeNode)
        {
            Invalidate(GetUpdateRectangle(treeNode, false));
        }

        internal void InvalidateNodeOnMouseMove(AbstractTreeNode treeNode)
        {
            Invalidate(GetUpdateRectangle(treeNode, true));
        }

        /// <summary>
        /// The node bounds are widened to cover every region the renderers report. When only outer
        /// renderers react to mouse moves, the width is cut back. For example, with the union and
        /// the node both spanning 0..800 and RealLevelWidth 120, the width becomes 800 - (800 -
        /// 120) = 120, so only the outer area is repainted.
        /// </summary>
        internal Rectangle GetUpdateRectangle(AbstractTreeNode treeNode, bool byMouseMove)
        {
            Rectangle treeNodeBounds = treeNode.Bounds;
            treeNodeBounds = UnionRenderersUpdateRectangles(treeNodeBounds, treeNode, myOuterNodeRenderers);
            treeNodeBounds = UnionRenderersUpdateRectangles(treeNodeBounds, treeNode, myBackgroundRenderers);
            if (byMouseMove)
            {
                if (myOuterNodeRenderers.Any(renderer => renderer.ReactOnMouseMove))
                {
                    if (myBackgroundRenderers.All(renderer => !renderer.ReactOnMouseMove))
                    {
                        treeNodeBounds = new Rectangle(
                            treeNodeBounds.Left,
                            treeNodeBounds.Top,
                            treeNodeBounds.Width - (treeNode.Bounds.Right - treeNode.RealLevelWidth),
                            treeNodeBounds.Height);
                    }
                }
            }
            return treeNodeBounds;
        }

        private static Rectangle UnionRenderersUpdateRectangles(Rectangle seed, AbstractTreeNode node, IEnumerable<ITreeControlNodeRenderer> renderers)
        {
            // Folds the regions with Rectangle.Union, starting from the seed. An empty renderer
            // list returns the seed unchanged.
            return renderers.Select(renderer => renderer.GetMinimalUpdateRegion(node)).Aggregate(seed, Rectangle.Union);
        }

        /// <summary>
        /// Calls nest with EndUpdate. While the depth is above zero, OnPaint, OnPaintBackground and
        /// Refresh all return early.
        /// </summary>
        public void BeginUpdate()
        {
            _painterUpdateDepth++;
        }

        public void EndUpdate()
        {
            EndUpdate(Rectangle.Empty);
        }

        /// <summary>
        /// Only the call that brings the depth back to zero repaints: the given region, or the
        /// whole control when the region is empty.
        /// </summary>
        public void EndUpdate(Rectangle updateRegion)
        {
            _painterUpdateDepth--;
            if (_painterUpdateDepth == 0)
            {
                InvalidateUnconditional(updateRegion);
            }
        }

        public void InvalidateUnconditional(Rectangle updateRegion)
        {
            if (updateRegion == Rectangle.Empty)
            {
                Invalidate();
            } else
            {
                Invalidate(updateRegion);
            }
        }

        public override void Refresh()
        {
            if (_painterUpdateDepth > 0)
            {
                return;
            }
            base.Refresh();
        }



        /// <summary>
        /// WM_SETREDRAW with false tells the window to stop redrawing until ResumeDrawing turns it
        /// back on.
        /// </summary>
        public void SuspendDrawing()
        {
            SendMessage(Handle, WM_SETREDRAW, false, 0);
        }

        public void ResumeDrawing()
        {
            // The window does not repaint itself when redraw is turned back on, so the control
            // invalidates itself.
            SendMessage(Handle, WM_SETREDRAW, true, 0);
            this.Invalidate();
           
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            // Paints only rows inside the clip. The first pass draws the background renderers and
            // then the node, row by row. The second pass draws the outer renderers after all rows,
            // so overlays are not painted over by a later row.
            using (IGraphicsContainer container = GraphicsContainers.FromGraphicsOrControl(e.Graphics, this))
            {
                if (_painterUpdateDepth > 0)
                {
                    return;
                }
                base.OnPaint(e);
                TreeNodesCollection visibleNodes = GetVisibleNodes(e.ClipRectangle);

                foreach (AbstractTreeNode node in visibleNodes)
                {
                    Rectangle nodeBounds = GetNodeBounds(node);
                    foreach (var renderer in myBackgroundRenderers)
                    {
                        renderer.RenderNode(e.Graphics, node, ref nodeBounds);
                    }

                    node.OnPaint(container);
                }

                foreach (AbstractTreeNode node in visibleNodes)
                {
                    Rectangle bounds = GetNodeOuterSpace(node);
                    foreach (var renderer in myOuterNodeRenderers)
                    {
                        renderer.RenderNode(e.Graphics, node, ref bounds);
                    }
                }

                // The clip is cleared so that the square where the two scrollbars meet can be
                // filled; it is outside the visible rows.
                e.Graphics.ResetClip();
                if (myVScrollBar.Visible && myHScrollBar.Visible)
                {
                    e.Graphics.FillRectangle(SystemBrushes.Control, Width - myVScrollBar.Width, Height - myHScrollBar.Height, myVScrollBar.Width, myHScrollBar.Height);
                }
            }
        }

        protected override void OnPaintBackground(PaintEventArgs e)
        {
            if (_painterUpdateDepth > 0)
            {
                return;
            }

            base.OnPaintBackground(e);
            PaintBackground?.Invoke(e.Graphics);
        }

        private Rectangle GetNodeOuterSpace(AbstractTreeNode node)
        {
            Rectangle bounds = GetNodeBounds(node);
            // The overlay area runs from the row's left edge to the node's level width minus one
            // level offset.
            return new Rectangle(bounds.X, bounds.Y, node.RealLevelWidth - AbstractTreeNode.cLevelOffset, bounds.Height);
        }


        /// <summary>
        /// Returns the slot that GetOuterNodeRenderersBounds gives this renderer, and throws
        /// ArgumentException if the renderer is not registered.
        /// </summary>
        public Rectangle GetOuterNodeRendererSpace(
            [NotNull] ITreeControlNodeRenderer rendererToMeasure, 
            [NotNull] AbstractTreeNode node)
        {
            if (rendererToMeasure == null) throw new ArgumentNullException(nameof(rendererToMeasure));
            if (node == null) throw new ArgumentNullException(nameof(node));
            
            var tuple = this.GetOuterNodeRenderersBounds(node).FirstOrDefault(t => t.Item1 == rendererToMeasure);
            if (tuple == null) throw new ArgumentException($"cannot find render {rendererToMeasure.GetType()}");
            
            return tuple.Item2;
        }

        // ReSharper disable once ReturnTypeCanBeEnumerable.Global
        internal IEnumerable<Tuple<ITreeControlNodeRenderer, Rectangle>> GetOuterNodeRenderersBounds([NotNull] AbstractTreeNode node)
        {
            if (node == null) throw new ArgumentNullException(nameof(node));
            var outerSpaceBounds = GetNodeOuterSpace(node);
            // Each renderer takes its width from the right edge of the space that remains. For
            // example, with an outer space of 0..300, a renderer of width 20 gets 280..300; the
            // next, with width 30, gets 250..280. Inflate also moves the left edge inward by the
            // same amount.
            foreach (var outerNodeRenderer in myOuterNodeRenderers)
            {
                var width = outerNodeRenderer.GetOccupiedWidth(node);
                outerSpaceBounds.Inflate(-width, 0);
                yield return new Tuple<ITreeControlNodeRenderer, Rectangle>
                    (outerNodeRenderer,
                     new Rectangle(outerSpaceBounds.Right,
                                   outerSpaceBounds.Top,
                                   width,
                                   _rowFixedHeight));
            }
        }

        /// <summary>
        /// -1 marks the cached width as stale, so the next BestFitTreeRows measures each row again.
        /// </summary>
        public void ClearCacheOfWidths()
        {
             foreach (AbstractTreeNode node in _processedNodes) node.PreferredWidthFastCached = -1;
        }

        public void BestFitTreeRows()
        {
            if (_transactionLevelDepth > 0)
            {
                return;
            }

            // For a multi-column root that already has a width, the width is kept and nothing is
            // recomputed.
            if (Root is MultiColumnsTreeNode && _maxNodeWidth != 0 
                // heuristic, maxWidth = 0 if update not neccessery and we can preserve proper processing at this point
                // but if new rows added maxWidth will stay 0, and width of columns will be calculated incorrectly
                // untill we call tree.BestFitColumns() explicity
                //so duct-tape here
                )
            {
                // stop recalc
                Logger.LogMessage(LoggingLevel.INFO, "BestFitTreeRows from [" + this.Root.Data + "] left maxWidth with = " + _maxNodeWidth);
            }
            else
            {
                // оригинальный вариант - ищем узел, который достает до края с максимальным отступом слева
                AbstractTreeNode maxWidthNode = null;
                int maxWidth = -1;
                foreach (AbstractTreeNode node in _processedNodes)
                {
                    // Picks the node with the largest fast width, measuring and caching it where
                    // the cache holds -1. Only that node's full PreferredWidth then becomes the
                    // content width, so the costly measure runs once.
                    int nodeWidth = node.PreferredWidthFastCached;
                    if (nodeWidth == -1)
                    {
                        node.PreferredWidthFastCached = nodeWidth = node.PreferredWidthFast;
                    }
                    if (nodeWidth > maxWidth)
                    {
                        maxWidth = nodeWidth;
                        maxWidthNode = node;
                    }
                }

                // An empty processed list leaves maxWidthNode null here.
                _maxNodeWidth = maxWidthNode.PreferredWidth;
            }

            UpdateHScrollBar();
        }

        /// <summary>
        /// Every key except these four combinations goes to the control's own key handling. These
        /// four are left to dialog processing in the parent.
        /// </summary>
        protected override bool IsInputKey(Keys keyData)
        {
            switch (keyData)
            {
                case Keys.Escape:
                case Keys.Control | Keys.Tab:
                case Keys.Control | Keys.F4:
                case Keys.Control | Keys.Shift | Keys.Tab:
                    return false;
                default:
                    return true;
            }
        }
       
        /// <summary>
        /// Runs Enter through dialog-key processing as if the key had been pressed.
        /// </summary>
        public bool HitEnterKey()
        {
            return ProcessDialogKey(Keys.Enter);
        }

        /// <summary>
        /// The handlers run inside a transaction, so any number of expand changes they make rebuild
        /// the rows once, in EndTransaction, even if a handler throws.
        /// </summary>
        internal void NodeExpandedChanged(IAbstractTreeNode node)
        {
            if (node == null) throw new ArgumentNullException(nameof(node));
            
            StartTransaction();
            try
            {
                ExpandedChanged?.Invoke(this, node);
            }
            finally
            {
                EndTransaction();
            }
        }

        /// <summary>
        /// The empty override keeps ScaleCore scaling from resizing the control; DPI changes go
        /// through OnDpiChange.
        /// </summary>
        protected override void ScaleCore(float dx, float dy)
        {
            //do nothing
        }

        protected override void WndProc(ref Message m)
        {
            // The context-menu message is consumed here and not passed to the base, so the default
            // handling does not run for it.
            if (m.Msg == 0x007B) // WM_CONTEXTMENU
            {
                // handle context menu here
                HandleContextMenu(m);
            }
            else
            {
                // pass all other messages to base
                base.WndProc(ref m);
            }
        }

        private void HandleContextMenu(Message m)
        {
            bool keyboardMenu = false;
            Point point;
            // An LParam of -1 means the menu came from the keyboard; the menu point is then the
            // control's centre.
            if ((int) m.LParam == -1)
            {
                // invoked by keyboard: trick calculation so it shows near the focus
                keyboardMenu = true;
                point = new Point(Width/2, Height/2);

            }
            else
            {
                // get native values into client coordinates
                point =
                    PointToClient(new Point((short) Macros.LOWORD(m.LParam),
                                            (short) Macros.HIWORD(m.LParam)));
            }
            // points outside the contained rectangle are ignored
            if (ClientRectangle.Contains(point))
            {
                ContextMenuRequested?.Invoke(this, new ContextMenuEventArgs(point, !keyboardMenu));
            }
        }

        /// <summary>
        /// Each wheel notch of 120 moves the thumb by 120 / 40 = 3 SmallChange steps, which is
        /// three rows, clamped to the scrollbar range.
        /// </summary>
        protected override void OnMouseWheel(MouseEventArgs e)
        {
            base.OnMouseWheel(e);
            if (myVScrollBar.Visible)
            {
                var val = (int) (myVScrollBar.Value - (long) e.Delta*myVScrollBar.SmallChange/40);
                if (val < myVScrollBar.Minimum) val = myVScrollBar.Minimum;
                if (val > myVScrollBar.Maximum) val = myVScrollBar.Maximum;
                myVScrollBar.Value = val;
            }
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            // Capturing on a right press makes the matching release arrive here even when it
            // happens outside the control.
            if (e.Button == MouseButtons.Right)
            {
                Capture = true; // capture mouse events until on Mouse Up to catch context menu
            }

            base.OnMouseDown(e);

            AbstractTreeNode node = GetNodeFromPointClient(new Point(e.X, e.Y));
            if (node == null) return;

            node.OnMouseDown(e);
            Focus();
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            var newNode = GetNodeFromPoint(new Point(e.X, e.Y));
            if (!ReferenceEquals(newNode, myLastHoverNode))
            {
                myLastHoverNode?.OnMouseLeave(this, EventArgs.Empty);
                if (newNode != null) newNode.OnMouseEnter(this, EventArgs.Empty);
                myLastHoverNode = newNode;
            }

            newNode?.OnMouseMove(e);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            // A captured right-button release raises ContextMenuRequested, but only when it lands
            // inside the client area.
            if (e.Button == MouseButtons.Right && Capture)
            {
                // if finish capture on the same spot, fire context menu handler
                Capture = false;
                if (ClientRectangle.Contains(e.Location))
                {
                    ContextMenuRequested?.Invoke(this, new ContextMenuEventArgs(e.Location, true));
                }
            }

            AbstractTreeNode node = GetNodeFromPoint(new Point(e.X, e.Y));
            if (node != null)
            {
                node.OnMouseUp(e);

                // After the node handles the release, each outer renderer that reacts to clicks
                // gets a chance to act on the node.
                var clickRenderers = myOuterNodeRenderers.Where(r => r.ReactOnMouseClick);
                foreach (var r in clickRenderers) r.TryPerformClick(node);
            }
            base.OnMouseUp(e);
        }

        protected override void OnDoubleClick(EventArgs e)
        {
            base.OnDoubleClick(e);
            // EventArgs carries no position, so the cursor is read and a two-click MouseEventArgs
            // is built for the node.
            Point point = PointToClient(MousePosition);
            AbstractTreeNode node = GetNodeFromPoint(point);
            if (node != null)
            {
                node.OnDoubleClick(new MouseEventArgs(MouseButtons, 2, point.X, point.Y, 0));
                NodeDoubleClicked(node);
            }
            Focus();
        }

        /// <summary>
        /// True only when the node has the mouse, some outer renderer reacts to movement, and the
        /// pointer's x lies within the node's RealLevelWidth.
        /// </summary>
        internal bool IsNodeReactingOnMouseMove(AbstractTreeNode node, Point newMouseLocation)
        {
            if (node.HasMouse)
            {
                if (myOuterNodeRenderers.Any(renderer => renderer.ReactOnMouseMove))
                {
                    return node.RealLevelWidth >= newMouseLocation.X;
                }
            }
            return false;
        }

        private class HScrollBarDynDpi : HScrollBar
        {
            protected override Size DefaultSize
            {
                get
                {
                    // Height is the system scrollbar height scaled by current DPI over boot DPI.
                    // The length of 80 only applies until docking stretches the bar.
                    return new Size(80, (int)(SystemInformation.HorizontalScrollBarHeight * DpiResolutions.FromWindowsFormsControl(this).DpiY / DpiUtil.BootTimeStaticDpi.DpiY));
                }
            }
        }

        private class VScrollBarDynDpi: VScrollBar
        {
            protected override Size DefaultSize
            {
                get
                {
                    return new Size((int)(SystemInformation.VerticalScrollBarWidth * DpiResolutions.FromWindowsFormsControl(this).DpiX / DpiUtil.BootTimeStaticDpi.DpiX), 80);
                }
            }
        }
    }
}
