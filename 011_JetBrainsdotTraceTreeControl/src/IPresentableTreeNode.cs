/*
 * Describes a tree node whose displayed content, rich text plus images including those that show
 * expansion state, can be set, added to and cleared.
 */
using System.Drawing;
using JetBrains.DotTrace.DataStructures.Other;
using JetBrains.dotTrace.TreeModelApi;
using JetBrains.UI.RichText;

namespace JetBrains.dotTrace.TreeControl
{
  public interface IPresentableTreeNode : IAbstractTreeNode
  {
    RichText RichText { get; set; }
    void SetStructureImages(ActiveImageInfo imExp, ActiveImageInfo imColl,
                            Image empty, bool isEmpty = false);
    void AddImage(ActiveImage image);
    void AddImage(Image image, string toolTipText = null);
    ActiveImage NoChildrenImageA { set; }
    void ClearAll();
  }
}
