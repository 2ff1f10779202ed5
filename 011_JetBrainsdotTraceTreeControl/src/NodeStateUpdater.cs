/*
 * Rebuilds the flat list of visible nodes by walking depth-first from the owner's stub root,
 * descending only into expanded nodes. Each node gets its depth and its position in that order. If
 * the focused node is not reached, the owner's focus is cleared. ProcessedNodes holds a value only
 * after Execute has run.
 */
using System.Collections;

namespace JetBrains.dotTrace.TreeControl
{
	internal class NodeStateUpdater
	{
    private readonly TreeControl myOwner;
    private readonly AbstractTreeNode myRootNode;
    private int myCounter;
    private ArrayList myNodeList;
    private AbstractTreeNode myFocusedNode;
    private bool myFocusedNodeFound;

    public NodeStateUpdater(TreeControl owner)
    {
      myOwner = owner;
      // The root is captured once, so a later change to StubRoot is not seen by this instance.
      myRootNode = owner.StubRoot;
    }

    public TreeNodesCollection ProcessedNodes { get; private set; }

    public void Execute()
    {
      myFocusedNode = myOwner.FocusedNode;
      myFocusedNodeFound = false;

      myCounter = 0;
      myNodeList = new ArrayList(1000);
      VisitNode(myRootNode, 0);
      ProcessedNodes = new TreeNodesCollection(myNodeList);

      if (!myFocusedNodeFound)
        myOwner.FocusedNode = null;
    }

    private void VisitNode(AbstractTreeNode node, int level)
    {
      if (Equals(myFocusedNode, node))
        myFocusedNodeFound = true;

      myNodeList.Add(node);
      node.Level = level;
      // Pre-order numbering: a root with an expanded first child A, which has child B, and a
      // second child C gives root 0, A 1, B 2, C 3.
      node.NodeIndex = myCounter ++;
      if (node.Children != null && node.Expanded)
        foreach (AbstractTreeNode child in node.Children)
          VisitNode(child, level + 1);
    }
	}
}
