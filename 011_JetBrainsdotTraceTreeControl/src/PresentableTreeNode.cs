/*
 * A tree node whose row content is a PresentableObject. Slot 0 of its image list shows a structure
 * icon (expanded, collapsed or no-children) that is chosen again on every draw, and clicking that
 * icon toggles expansion. SetStructureImages must run before the first draw, because drawing
 * throws when the chosen icon is missing. The standard collapse button and main-image bounds are
 * suppressed.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using JetBrains.Annotations;
using JetBrains.DotTrace.DataStructures.Other;
using JetBrains.dotTrace.TreeControl.TreeControlSupport;
using JetBrains.UI.RichText;
using JetBrains.Util.Media;
using JetBrains.Util.NetFX.Interop.GraphicsContainers;
using GraphicsExRuntime = JetBrains.UI.Extensions.GraphicsExRuntime;
using Rectangle = System.Drawing.Rectangle;

namespace JetBrains.dotTrace.TreeControl
{
  public class PresentableTreeNode : CommonTreeNode, IPresentableTreeNode
  {
    protected ActiveImage myMainCollImage;
    protected ActiveImage myMainExpImage;
    protected bool myEmptyChildImage;
    /// <summary>
    /// Style used to wrap plain tooltip strings passed to AddImage.
    /// </summary>
    private static readonly TextStyle _regularStyle = new TextStyle(JetFontStyles.Regular, JetRgbaColors.Black, JetRgbaColors.Transparent);

    public readonly PresentableObject PresentableObject = new PresentableObject();

    protected override PresentableObject MainPresentableObject => PresentableObject;

    protected override int ContentPreferredWidth
    {
      get
      {
        using (IGraphicsContainer gc = GraphicsContainers.FromControl(TreeControl))
        {
          int width = PresentableObject.Width(gc, myRenderParams.Value);
          // One extra pixel is added to any nonzero width; an empty row reports 0.
          return width > 0 ? width + 1 : 0;
        }
      }
    }

    protected override int ContentPreferredWidthFast
    {
      get
      {
        // Counts characters, not pixels, as a cheap estimate.
        return ToString().Length;
      }
    }

    public override string ToString()
    {
      return RichText.ToString();
    }

    public override AbstractTreeNode CreateChild()
    {
      return new PresentableTreeNode();
    }

    protected override void DrawContent(Rectangle bounds, IGraphicsContainer gc)
    {
      int left = bounds.Left;

      CheckFirstActiveImage();

      DrawPresentableObject(bounds, gc, ref left, PresentableObject);
    }

    private void CheckFirstActiveImage()
    {
      // Expanded or collapsed icon when the node has children, otherwise the no-children icon.
      ActiveImage image = HasChildren ? Expanded ? myMainExpImage : myMainCollImage : NoChildrenImageA;
      // Reached when SetStructureImages was never called or ClearAll removed the icons.
      if (image == null) throw new ArgumentException();
      // Overwrites whatever image is first in the list, so the structure image must have been
      // added before any other image.
      PresentableObject.FirstImage = image;
    }

    /// <summary>
    /// Left empty: the structure icon in slot 0 takes the place of the expand button.
    /// </summary>
    protected override void PaintCollapseStateButton(Rectangle bounds, IGraphicsContainer gc)
    {
    }

    protected override Rectangle GetMainImageBounds()
    {
      return Rectangle.Empty;
    }

    #region IPresentableTreeNode Members

    public RichText RichText
    {
      get { return PresentableObject.RichText; }
      set { PresentableObject.RichText = value; }
    }

    public void ClearAll()
    {
      PresentableObject.ClearAll();
      // Also drops the structure icons, so they must be set again before the next draw.
      ClearLocals();
    }

    public void AddImage(ActiveImage image)
    {
      PresentableObject.AddImage(image);
    }

    public void AddImage(Image image, string toolTipText = null)
    {
      PresentableObject.AddImage(image, toolTipText == null ? null : new RichText(toolTipText, _regularStyle));
    }

    #endregion

    /// <summary>
    /// A childless node marked empty by SetStructureImages reports no image.
    /// </summary>
    public override bool HasImage => HasChildren || !myEmptyChildImage;

    protected virtual void ClearLocals()
    {
      myMainCollImage = myMainExpImage = null;
      NoChildrenImageA = null;
    }

    public ActiveImage NoChildrenImageA { get; set; }

    public virtual void SetStructureImages(
      [NotNull] ActiveImageInfo imExp,
      [NotNull] ActiveImageInfo imColl,
      [NotNull] Image empty,
      bool isEmpty = false)
    {
      if (imExp == null) throw new ArgumentNullException();
      if (imColl == null) throw new ArgumentNullException();

      myMainExpImage = new ActiveImage(imExp, null);
      myMainExpImage.Click += actIm_Click;
      myMainCollImage = new ActiveImage(imColl, null);
      myMainCollImage.Click += actIm_Click;

      myEmptyChildImage = isEmpty;
      NoChildrenImageA = new ActiveImage(empty);

      // Occupies slot 0 and is replaced per draw by CheckFirstActiveImage.
      PresentableObject.AddImage(NoChildrenImageA);
    }

    /// <summary>
    /// A collapsed node with children expands. An expanded node collapses and takes focus if the
    /// tree then has no focused node.
    /// </summary>
    private void actIm_Click(object sender, EventArgs e)
    {
      if (HasChildren && !Expanded)
      {
        Expanded = true;
        return;
      }

      if (Expanded)
      {
        Expanded = false;
        if (TreeControl.FocusedNode == null)
          Focused = true;
      }
    }
  }
}
