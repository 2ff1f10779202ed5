/*
 * Tree node base that keeps a lazily created child list, links each committed child to this node
 * and its tree control, and asks the control to rebuild rows after each structural change. Focus
 * and expansion are stored locally but reported to the control, which also supplies node bounds
 * and does the invalidation. A private dummy node can stand in as a placeholder child: it paints
 * nothing and refuses to create children. Subclasses supply child creation, painting and mouse
 * state.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using JetBrains.Annotations;
using JetBrains.Application.UI.Tooltips;
using JetBrains.dotTrace.TreeModelApi;
using JetBrains.Util.NetFX.Interop.GraphicsContainers;
using Control = System.Windows.Forms.Control;

namespace JetBrains.dotTrace.TreeControl
{
  public abstract class AbstractTreeNode : IFocusedAbstractTreeNode, IAbstractTreeNode
  {
    public const int cLevelOffset = 16;

    /// <summary>
    /// Stays null until the first child is committed, so leaf nodes hold no collection.
    /// </summary>
    private MutableTreeNodeCollection myNodes;

    public object Data { get; set; }

    public TreeControl TreeControl { get; set; }

    public Rectangle Bounds
    {
      [DebuggerStepThrough]
      get { return TreeControl.GetNodeBounds(this); }
    }

    IAbstractTreeNode IAbstractTreeNode.Parent
    {
      [DebuggerStepThrough]
      get { return Parent; }
      set { Parent = (AbstractTreeNode)value; }
    }

    ICollection IAbstractTreeNode.Children
    {
      [DebuggerStepThrough]
      get { return Children; }
    }


    public AbstractTreeNode Parent { [DebuggerStepThrough] get; [DebuggerStepThrough] internal set; }

    public int NodeIndex { [DebuggerStepThrough] get; [DebuggerStepThrough] internal set; }
    public int Level { [DebuggerStepThrough] get; [DebuggerStepThrough] internal set; }

    public virtual bool IsDummy
    {
      [DebuggerStepThrough] get { return false; }
    }

    public virtual int PreferredWidth
    {
      [DebuggerStepThrough] get { return 1; }
    }

    public virtual int PreferredWidthFast
    {
      [DebuggerStepThrough] get { return 1; }
    }

    public int PreferredWidthFastCached { [DebuggerStepThrough] get; [DebuggerStepThrough] set; }

    public bool HasChildren
    {
      [DebuggerStepThrough] get
      {
        return Children.Count > 0;
      }
    }

    public TreeNodesCollection Children
    {
      [DebuggerStepThrough] get
      {
        // With no list yet, the shared empty collection is returned, so callers can count and
        // index without null checks.
        return myNodes ?? TreeNodesCollection.Empty;
      }
    }

    protected AbstractTreeNode()
    {
      // Starts at -1 until something outside this class stores a cached width.
      PreferredWidthFastCached = -1;
    }

    public IAbstractTreeNode AddChild()
    {
      var child = CreateChild();
      CommitChild(child);
      return child;
    }

    /// <summary>
    /// A dummy child makes HasChildren true, which the Expanded setter requires before it will
    /// expand. If the first child is already a dummy, that child is returned instead of adding a
    /// second one.
    /// </summary>
    public IAbstractTreeNode AddDummyChild()
    {
      if (Children.Count > 0 && Children[0] is DummyNode)
        return Children[0];

      var child = new DummyNode();
      CommitChild(child);
      return child;
    }

    public void ClearChildren()
    {
      if (myNodes != null)
      {
        myNodes.Clear();
        TreeControl.UpdateRows();
      }
    }

    /// <summary>
    /// Unlike ClearChildren, this empties the list without asking the control to update rows.
    /// </summary>
    public void FlushChildren()
    {
      myNodes?.Clear();
    }

    public void RemoveChild(IAbstractTreeNode child)
    {
      myNodes.Remove((AbstractTreeNode)child);
      TreeControl.UpdateRows();
    }

    /// <summary>
    /// TreeControl and Parent are set before the child is added, so the child already points at its
    /// control when UpdateRows runs; each commit triggers its own UpdateRows.
    /// </summary>
    internal void CommitChild(AbstractTreeNode child)
    {
      child.TreeControl = TreeControl;
      child.Parent = this;

      if (myNodes == null)
        myNodes = new MutableTreeNodeCollection();

      myNodes.Add(child);
      TreeControl.UpdateRows();
    }

    public abstract AbstractTreeNode CreateChild();

    IAbstractTreeNode IAbstractTreeNode.GetChildAtIndex(int index)
    {
      return Children[index];
    }

    public void SortChildren(IComparer nodeComparer, bool inDepth = false)
    {
      // Sorting zero children, or one child unless in depth (its own children may need it), is
      // skipped, which also avoids an UpdateRows call.
      if (myNodes != null && myNodes.Count > (inDepth ? 0 : 1))
      {
        myNodes.SortDepth(nodeComparer, inDepth);
        TreeControl.UpdateRows();
      }
    }

    private bool myFocused;
    private bool myExpanded;

    public bool Focused
    {
      [DebuggerStepThrough]
      get { return myFocused; }
      // Only turning focus on writes into TreeControl.FocusedNode; turning it off leaves that
      // reference alone. Both changes repaint the node.
      set
      {
        if (myFocused != value)
        {
          myFocused = value;

          if (myFocused)
            TreeControl.FocusedNode = this;

          Invalidate();
        }
      }
    }

    public bool Expanded
    {
      [DebuggerStepThrough]
      get { return myExpanded; }
      set
      {
        // Collapsing is always accepted, but expanding a node without children is ignored.
        // Assigning the current value does not notify the control.
        if (myExpanded != value && (!value || HasChildren))
        {
          myExpanded = value;
          TreeControl.NodeExpandedChanged(this);
        }
      }
    }

    public void Invalidate()
    {
      TreeControl.InvalidateNode(this);
    }

    internal void InvalidateOnMouseMove()
    {
      TreeControl.InvalidateNodeOnMouseMove(this);
    }

    public virtual void OnMouseDown(MouseEventArgs e)
    {
    }

    public virtual void OnMouseUp(MouseEventArgs e)
    {
    }

    public virtual void OnDoubleClick(MouseEventArgs eventArgs)
    {
    }

    public virtual void OnMouseMove(MouseEventArgs e)
    {
    }

    public abstract void OnPaint([NotNull] IGraphicsContainer gc);

    public abstract int RealLevelWidth { get; }

    public abstract bool HasImage { get; }

    public abstract bool HasMouse { get; protected set; }

    public abstract Point MouseLocation { get; protected set; }

    public virtual void OnMouseLeave(object control, EventArgs e)
    {
    }

    public virtual void OnMouseEnter(object control, EventArgs e)
    {
    }

    /// <summary>
    /// Placeholder child: zero width, no image and no mouse, and its setters discard values.
    /// </summary>
    private class DummyNode : AbstractTreeNode
    {
      public override bool IsDummy
      {
        [DebuggerStepThrough] get { return true; }
      }

      public override AbstractTreeNode CreateChild()
      {
        throw new NotSupportedException("Dummy node should not be asked to create children");
      }

      public override void OnPaint(IGraphicsContainer gc)
      {
      }

      public override bool HasImage
      {
        get { return false; }
      }

      public override int RealLevelWidth
      {
        get { return 0; }
      }

      public override bool HasMouse
      {
        get { return false; }
        protected set { }
      }

      public override Point MouseLocation
      {
        get { return Point.Empty; }
        protected set { }
      }
    }
  }
}
