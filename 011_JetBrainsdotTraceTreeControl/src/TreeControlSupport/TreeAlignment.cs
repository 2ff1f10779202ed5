/*
 * Keeps the focused node scrolled into view and adjusts horizontal scrolling. On each focus change
 * it checks the node's bounds against the client area and shifts VertOffset so that a neighboring
 * row shows as well. The static horizontal routine fits the rows, moves the focused row's content
 * toward a left band and sets the virtual width from the parent's columns. Each of these changes
 * sits between BeginUpdate and EndUpdate.
 */
using System.Collections.Generic;
using System.Drawing;
using JetBrains.dotTrace.TreeModelApi;

namespace JetBrains.dotTrace.TreeControl.TreeControlSupport
{
  public class TreeAlignment
  {
    private readonly TreeControl myOwner;

    public TreeAlignment(TreeControl owner)
    {
      myOwner = owner;
      myOwner.FocusedNodeChanged += OnSelectionChanged;
    }

    private void OnSelectionChanged(AbstractTreeNode node, bool isNew)
    {
      if (node.Focused)
      {
        myOwner.BeginUpdate();
        Rectangle rect = myOwner.GetNodeBounds(node);
        if (rect.Bottom >= myOwner.ClientSize.Height)
        {
          ShowNodeBottom(node);
        }
        if (rect.Top < 0)
        {
          ShowNodeTop(node);
        }
        myOwner.EndUpdate();
      }
          }

    public void ShowNodeTop(AbstractTreeNode node)
    {
      int index = node.NodeIndex;

      // Uses the previous row so that one row of context shows above the node; an index of 0 or
      // one out of range falls back to the node itself.
      AbstractTreeNode topNode = (index <= 0 || index > myOwner.Nodes.Count) ? node : myOwner.Nodes[index - 1];
      Rectangle rect = myOwner.GetNodeBounds(topNode);

      myOwner.VertOffset += rect.Top + 1;
    }

    public void ShowNodeBottom(AbstractTreeNode node)
    {
      var bottomNode = (node.NodeIndex < myOwner.Nodes.Count - 1)
                       ? myOwner.Nodes[node.NodeIndex + 1] 
                       : node;

      Rectangle r = myOwner.GetNodeBounds(bottomNode);
      // Scrolls only when the row fits in the client height, and then raises the offset by how far
      // the row's bottom passes that height.
      if (myOwner.ClientSize.Height >= r.Height)
      {
        myOwner.VertOffset += r.Bottom - myOwner.ClientSize.Height;
      }
    }

    public void NavigateHorizontaly()
    {
      NavigateHorizontaly(myOwner);
    }

    public static void NavigateHorizontaly(TreeControl control)
    {
      control.BeginUpdate();
      control.BestFitTreeRows();
      var row = control.FocusedNode as TreeViewRowNode;
      if (row != null)
      {
        Rectangle rect = row.ContentBounds;
        int delta = 0;
        // Example: a width of 500 gives a limit of 200, so content at left 350 gives a delta of
        // 150; content at left 10 gives a delta of -6, which scrolls back.
        int lowLimit = (int)(control.ClientSize.Width * 0.4);
        if (rect.Left > lowLimit)
        {
          delta = rect.Left - lowLimit;
        }
        if (rect.Left < 16 + delta)
        {
          delta = rect.Left - 16;
        }

        control.HorizOffset += delta;
      }
      var manager = control.Parent as IColumnManagerProvider;
      if (manager != null)
      {
        List<IColumn> columns = manager.ColumnsManager.Columns;
        int totalWidth = 0;
        // columns[0] is read unconditionally afterwards, so the manager must supply at least one
        // column.
        for (int i = 1; i < columns.Count; i++)
        {
          totalWidth += columns[i].Width;
        }
        control.VirtualWidth =  columns[0].Width + totalWidth;
      }
      control.EndUpdate();
    }
  }
}
