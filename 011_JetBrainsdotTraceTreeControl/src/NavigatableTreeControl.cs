/*
 * Keeps the tree horizontally aligned by asking its TreeAlignment to navigate when focus moves,
 * when the control is resized and the first time its visibility changes. The handlers subscribed
 * in the constructor are removed again in Dispose.
 */
using JetBrains.dotTrace.TreeControl.TreeControlSupport;

namespace JetBrains.dotTrace.TreeControl
{
  public class NavigatableTreeControl : TreeControl
  {
    /// <summary>
    /// When false, focus changes no longer realign the tree, but resize and the first visibility
    /// change still do.
    /// </summary>
    public bool KeepFocusedNodeVisible { get; set; } = true;

    private readonly TreeAlignment myTreeAlignment;
    /// <summary>
    /// Set after the first VisibleChanged, so later show or hide events are ignored.
    /// </summary>
    private bool myAlreadyVisible;

    public NavigatableTreeControl(AbstractTreeNode node, bool rootVisible) : base(node, rootVisible)
    {
      myTreeAlignment = new TreeAlignment(this);
      FocusedNodeChanged += NavigatableTreeControl_FocusedNodeChanged;
      VisibleChanged += OnVisibleChanged;
    }

    protected override void Dispose(bool disposing)
    {
      if (disposing)
      {
        FocusedNodeChanged -= NavigatableTreeControl_FocusedNodeChanged;
        VisibleChanged -= OnVisibleChanged;
      }

      base.Dispose(disposing);
    }

    private void NavigatableTreeControl_FocusedNodeChanged(AbstractTreeNode node, bool isNew)
    {
      // Alignment is skipped while any mouse button is held, e.g. during a click that moves focus.
      if (node.Focused && KeepFocusedNodeVisible && System.Windows.Forms.Control.MouseButtons == System.Windows.Forms.MouseButtons.None)
        myTreeAlignment.NavigateHorizontaly();
    }

    protected override void OnResize(System.EventArgs e)
    {
      base.OnResize(e);
      myTreeAlignment.NavigateHorizontaly();
    }

    private void OnVisibleChanged(object sender, System.EventArgs e)
    {
      if (myAlreadyVisible) return;
      myTreeAlignment.NavigateHorizontaly();
      myAlreadyVisible = true;
    }
  }
}
