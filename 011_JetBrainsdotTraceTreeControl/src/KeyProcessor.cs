/*
 * Keyboard navigation for a tree control: it hooks KeyDown, moves focus or changes expansion for
 * unmodified navigation keys, and marks those events handled. Each key runs between BeginUpdate
 * and EndUpdate. EndUpdate gets the union of the old and new focus rectangles for Up and Down, and
 * an empty rectangle otherwise. Row 0 is the root, so focus moves stay within rows 1 to the last.
 * Handled keys raise KeyProcessed, and an unhandled Return goes to the control's HitEnterKey.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using JetBrains.dotTrace.TreeControl.TreeControlSupport;
using JetBrains.dotTrace.TreeModelApi;
using JetBrains.Util.Logging;
using JetBrains.Util.UI;

namespace JetBrains.dotTrace.TreeControl
{
  public class KeyProcessor
  {
    private readonly TreeAlignment _treeAlignment;
    private readonly TreeControl _treeCtrl;

    public KeyProcessor(TreeControl owner)
    {
      _treeCtrl = owner;
      _treeCtrl.KeyDown += OnKeyDown;

      _treeAlignment = new TreeAlignment(_treeCtrl);
    }

    /// <summary>
    /// When true, Down on the last row wraps to row 1 and Up on row 1 wraps to the last row.
    /// </summary>
    public bool CyclicFocus;

    public event KeyEventHandler KeyProcessed;

    /// <summary>
    /// Exceptions from key processing are logged and not rethrown, so they do not escape the event
    /// handler.
    /// </summary>
    private void OnKeyDown(object sender, KeyEventArgs e)
    {
      try
      {
        ProcessKey(e);

        // Return is handled only for a focused node with children, so a Return on a leaf reaches
        // HitEnterKey.
        if (!e.Handled && e.KeyCode == Keys.Return)
          _treeCtrl.HitEnterKey();
      }
      catch (Exception ex)
      {
        Logger.LogException(ex);
      }
    }

    public virtual void ProcessKey(KeyEventArgs e)
    {
      if (e.Handled)
        return;

      var rect = Rectangle.Empty;

      try
      {
        _treeCtrl.BeginUpdate();

        if (e.Modifiers == 0)
        {
          // With nothing focused, the root acts as the starting point.
          var focusedNode = _treeCtrl.FocusedNode ?? _treeCtrl.Root;
          var count = _treeCtrl.Nodes.Count;

          if (e.KeyCode == Keys.Down && focusedNode != null)
          {
            var focusedNodeRectangle = _treeCtrl.GetUpdateRectangle(focusedNode, false);
            // Example: with 5 rows, row 3 moves to row 4. Row 4 is the last, so it stays put, or
            // wraps to row 1 when CyclicFocus is set.
            if (count - 1 > _treeCtrl.IndexByNode(focusedNode))
              _treeCtrl.NodeByIndex(_treeCtrl.IndexByNode(focusedNode) + 1).Focused = true;
            else if (CyclicFocus && count > 1)
              _treeCtrl.NodeByIndex(1).Focused = true;

            var rectNew = Rectangle.Empty;
            if (_treeCtrl.FocusedNode != null)
              rectNew = _treeCtrl.GetUpdateRectangle(_treeCtrl.FocusedNode, false);

            rect = Rectangle.Union(focusedNodeRectangle, rectNew);
            e.Handled = true;
          }
          else if (e.KeyCode == Keys.Up && focusedNode != null)
          {
            var rectOld = _treeCtrl.GetUpdateRectangle(focusedNode, false);
            if (_treeCtrl.IndexByNode(focusedNode) > 1)
              _treeCtrl.NodeByIndex(_treeCtrl.IndexByNode(focusedNode) - 1).Focused = true;
            else if (CyclicFocus && count > 1)
              _treeCtrl.NodeByIndex(count - 1).Focused = true;

            var rectNew = Rectangle.Empty;
            if (_treeCtrl.FocusedNode != null)
              rectNew = _treeCtrl.GetUpdateRectangle(_treeCtrl.FocusedNode, false);

            rect = Rectangle.Union(rectOld, rectNew);
            e.Handled = true;
          }
          else if (e.KeyCode == Keys.Next && focusedNode != null)
          {
            var visibleNodes = _treeCtrl.VisibleNodes;

            if (visibleNodes.Count > 0)
            {
              var lastVisibleNodeIndex = _treeCtrl.IndexByNode(visibleNodes[visibleNodes.Count - 1]);

              AbstractTreeNode pageDownNode;
              // Focus goes to the row after the last visible one, or to that last row when it ends
              // the tree. That row is scrolled to the top, so the next page starts there.
              if (_treeCtrl.Nodes.Count == lastVisibleNodeIndex + 1)
              {
                pageDownNode = _treeCtrl.NodeByIndex(lastVisibleNodeIndex);
              }
              else
              {
                pageDownNode = _treeCtrl.NodeByIndex(lastVisibleNodeIndex + 1);
              }

              pageDownNode.Focused = true;

              _treeAlignment.ShowNodeTop(pageDownNode);
            }

            e.Handled = true;
          }
          else if (e.KeyCode == Keys.Prior && focusedNode != null)
          {
            var visibleNodes = _treeCtrl.VisibleNodes;

            if (visibleNodes.Count > 0)
            {
              var firstVisibleNodeIndex = _treeCtrl.IndexByNode(visibleNodes[0]);

              AbstractTreeNode pageUpNode;
              // Mirror of page down: the row above the first visible one gets focus, or row 1
              // itself when it is first visible, and that row is scrolled to the bottom.
              if (firstVisibleNodeIndex == 1)
              {
                pageUpNode = _treeCtrl.NodeByIndex(firstVisibleNodeIndex);
              }
              else
              {
                pageUpNode = _treeCtrl.NodeByIndex(firstVisibleNodeIndex - 1);
              }

              pageUpNode.Focused = true;

              _treeAlignment.ShowNodeBottom(pageUpNode);
            }

            e.Handled = true;
          }
          else if (e.KeyCode == Keys.Home && _treeCtrl.VisibleNodes.Count > 0)
          {
            _treeCtrl.NodeByIndex(1).Focused = true;

            e.Handled = true;
          }
          else if (e.KeyCode == Keys.End && _treeCtrl.VisibleNodes.Count > 0)
          {
            _treeCtrl.NodeByIndex(_treeCtrl.Nodes.Count - 1).Focused = true;

            e.Handled = true;
          }
          else if (e.KeyCode == Keys.Return && focusedNode != null)
          {
            if (focusedNode.HasChildren)
            {
              focusedNode.Expanded = !focusedNode.Expanded;

              e.Handled = true;
            }
          }
          else if (e.KeyCode == Keys.Subtract && focusedNode != null)
          {
            // Subtract and Add are left unhandled when the node is already in the requested state.
            // Add on a leaf is still handled, even though the Expanded setter ignores it.
            if (focusedNode.Expanded)
            {
              focusedNode.Expanded = false;

              e.Handled = true;
            }
          }
          else if (e.KeyCode == Keys.Add && focusedNode != null)
          {
            if (!focusedNode.Expanded)
            {
              focusedNode.Expanded = true;

              e.Handled = true;
            }
          }
          else if (e.KeyCode == Keys.Left && focusedNode != null)
          {
            // Left first collapses an expanded node and only otherwise moves focus to the parent.
            if (focusedNode.Expanded)
            {
              focusedNode.Expanded = false;
            }
            else
            {
              AbstractTreeNode node = null;
              if (e.Modifiers == 0)
                node = focusedNode.Parent;

              // The root at index 0 is never focused.
              if (node != null && _treeCtrl.IndexByNode(node) > 0)
                node.Focused = true;
            }

            e.Handled = true;
          }
          else if (e.KeyCode == Keys.Right && focusedNode != null)
          {
            AbstractTreeNode node = null;
            if (e.Modifiers == 0)
              node = ProcessNode(focusedNode);

            if (node != null)
              node.Focused = true;

            e.Handled = true;
          }
        }

        if (e.Handled)
        {
          var processed = KeyProcessed;
          if (processed != null)
            processed(this, e);
        }
      }
      finally
      {
        // Runs even when a handler throws, so the update begun above is always ended.
        _treeCtrl.EndUpdate(rect);
      }
    }

    /// <summary>
    /// Right on a collapsed parent expands it and keeps focus there, and on an expanded parent
    /// moves to its first child. On a leaf it moves to the node after it.
    /// </summary>
    private static AbstractTreeNode ProcessNode(AbstractTreeNode node)
    {
      if (node.HasChildren)
      {
        if (node.Expanded)
          return (AbstractTreeNode)TreeNodeHelper.GetFirstChild(node);
        
        node.Expanded = true;
        return node;
      }

      return (AbstractTreeNode)TreeNodeHelper.GetNextAfterMe(node);
    }
  }
}
