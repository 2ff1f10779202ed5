/*
 * A node variant that uses one image for every structure state and can only be expanded from it.
 * Clearing keeps its icons because ClearLocals does nothing. Its SetStructureImages ignores its
 * arguments and just appends the current no-children image.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using JetBrains.DotTrace.DataStructures.Other;
using JetBrains.Util.NetFX.Interop.GraphicsContainers;

namespace JetBrains.dotTrace.TreeControl
{
  public class PresentableTreeNodeUncollapsable : PresentableTreeNode
  {
    public override void OnDoubleClick(MouseEventArgs e)
    {
      // The base main-image bounds are Rectangle.Empty, which contains no point, so only
      // HasChildren and Expanded decide.
      if (!GetMainImageBounds().Contains(new Point(e.X, e.Y)) && HasChildren && !Expanded)
        Expanded = true;
    }

    public void SetStructureImage(Image image)
    {
      myMainExpImage = new ActiveImage(image, image);
      myMainExpImage.Click += actioned;
      myMainCollImage = new ActiveImage(image, image);
      myMainCollImage.Click += actioned;

      myEmptyChildImage = false;
      NoChildrenImageA = new ActiveImage(image);

      PresentableObject.AddImage(NoChildrenImageA);
    }

    protected override void ClearLocals()
    {
    }

    public override void SetStructureImages(ActiveImageInfo imExp, ActiveImageInfo imColl, Image empty, bool isEmpty = false)
    {
      PresentableObject.AddImage(NoChildrenImageA);
    }

    private void actioned(object sender, EventArgs e)
    {
      // Clicking never collapses; it only expands.
      Expanded = true;
    }
  }
}
