/*
 * Holds a rich text and an ordered list of clickable images, and measures and draws them as one
 * row: images left to right, then a margin, then the text. The measured text size is cached and
 * reset whenever the text is replaced. UpdateFocus switches every image's selected state and sets
 * the colour DrawText uses for focused text. DrawText is virtual so subclasses can change where
 * the text starts.
 */
using System;
using System.Collections;
using System.Drawing;
using JetBrains.UI;
using JetBrains.UI.Controls;
using JetBrains.UI.Extensions;
using JetBrains.UI.RichText;
using JetBrains.Util;
using JetBrains.Util.Media;
using JetBrains.Util.NetFX.Interop.GraphicsContainers;
using JetBrains.Util.NetFX.Media.Colors;
using GraphicsEx = JetBrains.UI.Extensions.GraphicsEx;
using GraphicsExRuntime = JetBrains.UI.Extensions.GraphicsExRuntime;
using Rectangle = System.Drawing.Rectangle;
using Size = System.Drawing.Size;

namespace JetBrains.dotTrace.TreeControl
{
  public class PresentableObject
  {
    /// <summary>
    /// Added once after the whole group of images, not between them.
    /// </summary>
    private const int ourImageMargin = 2;

    public RichText RichText
    {
      get { return myRichText; }
      set 
      { 
        // Null becomes Empty, and the cached size is reset so the next RichTextSize call measures
        // again.
        myRichText = value ?? RichText.Empty;
        myRichTextSize = Size.Empty;
      }
    }
    
    public ICollection ActiveImages => myImages;

    public ActiveImage FirstImage
    {
      // Throws if no image has been added yet, because the list is indexed directly.
      get { return (ActiveImage)myImages[0]; }
      set { myImages[0] = value; }
    }

    public void AddImage(ActiveImage image)
    {
      myImages.Add(image);
    }

    public void AddImage(Image image, RichText toolTipText)
    {
      myImages.Add(new ActiveImage(image, toolTipText));
    }

    public void RemoveAllImages()
    {
      myImages.Clear();
    }

    /// <summary>
    /// When set, the text is pushed toward the right edge, 5 pixels in, but never over the images.
    /// </summary>
    public bool RightToLeft;

    protected bool Focused;
    protected JetRgbaColor FocusedForeColor;

    private readonly ArrayList myImages = new ArrayList();

    private RichText myRichText = RichText.Empty;
    /// <summary>
    /// Size.Empty doubles as the "not yet measured" marker.
    /// </summary>
    private Size myRichTextSize = Size.Empty;

    public static readonly PresentableObject[] Empty = new PresentableObject[0];

    public void UpdateFocus(bool focused, Color foreColor)
    {
      FocusedForeColor = ColorsWinEx.ToJetRgbaColor(foreColor);
      Focused = focused;
      foreach (ActiveImage activeImage in myImages)
        activeImage.IsSelected = focused;
    }

    public void ClearAll()
    {
      RemoveAllImages();
      RichText = RichText.Empty;
    }

    public Size RichTextSize(IGraphicsContainer gc, RenderParams renderParams)
    {
      // Empty text is never measured, and text that measures to 0x0 is measured again on every
      // call.
      if (myRichTextSize == Size.Empty && myRichText != RichText.Empty)
        myRichTextSize = RichTextPainter.GetSize(myRichText, gc, renderParams, 1);
      return myRichTextSize;
    }

    /// <summary>
    /// With text 40 wide and two images of normal width 16, the default boundsHeight of -1 gives 16
    /// per image, so the result is 40 + 2 + 32 = 74.
    /// </summary>
    public int Width(IGraphicsContainer gc, RenderParams renderParams, int boundsHeight = -1)
    {
      int result = RichTextSize(gc, renderParams).Width;
      if (ActiveImages.Count > 0)
      {
        result += ourImageMargin;
        foreach (ActiveImage img in ActiveImages)
        {
          int imgSide = Math.Max(img.NormalImage.Width, boundsHeight - ourImageMargin);
          result += imgSide;
        }
      }

      return result;
    }

    /// <summary>
    /// Repeats the layout arithmetic of DrawImages, so the rectangle returned matches where the
    /// image was painted; Rectangle.Empty means origin is not in the list.
    /// </summary>
    public Rectangle GetImageBound(Rectangle bounds, ActiveImage origin)
    {
      int current = bounds.Left;

      if (ActiveImages.Count > 0)
      {
        foreach (ActiveImage img in ActiveImages)
        {
          // Priority is pressed, then hot, then selected, then normal; a missing state image falls
          // back to the normal one.
          Image stateImage = img.IsPressed ? img.PressedImage : img.IsHot ? img.HotImage : img.IsSelected ? img.SelectedImage : img.NormalImage;
          if (stateImage == null && img.IsSelected)
            stateImage = img.SelectedImage;
          if (stateImage == null)
            stateImage = img.NormalImage;
          // Padding is measured against a nominal 16-pixel image. A 12-pixel image in a 20-pixel
          // row gets padding 2 and side max(12, 20-2-2) = 16, placed 2 pixels down.
          int vertPadding = (16 - stateImage.Height) / 2;
          int imgSide = Math.Max(stateImage.Height, bounds.Height - ourImageMargin - vertPadding);

          if (img == origin)
            return new Rectangle(current, bounds.Top + (bounds.Height - imgSide) / 2, imgSide, imgSide);
          current += imgSide;
        }
      }
      
      return Rectangle.Empty;
    }

    public void DrawContent(Rectangle bounds, IGraphicsContainer gc, RenderParams renderParams)
    {
      // The text starts where the images and their margin end.
      int left = DrawImages(bounds, gc);
      DrawText(bounds, gc, renderParams, left);
    }

    private int DrawImages(Rectangle bounds, IGraphicsContainer gc)
    {
      int current = bounds.Left;
      // If the row starts past the clip, the unchanged left edge is returned, and DrawText then
      // also returns early.
      if (current > gc.Graphics.ClipBounds.Right)
        return current;

      if (ActiveImages.Count > 0)
      {
        foreach (ActiveImage img in ActiveImages)
        {
          Image stateImage = 
            img.IsPressed ? img.PressedImage : 
            img.IsHot ? img.HotImage : 
            img.IsSelected ? img.SelectedImage :
            img.NormalImage;

          if (stateImage == null && img.IsSelected)
            stateImage = img.SelectedImage;

          if (stateImage == null)
            stateImage = img.NormalImage;

          int vertPadding = (16 - stateImage.Height) / 2;
          int imgSide = Math.Max(stateImage.Height, bounds.Height - ourImageMargin - vertPadding);

          gc.Graphics.DrawImage(stateImage, current, bounds.Top + (bounds.Height - imgSide) / 2, imgSide, imgSide);
          current += imgSide;
        }
        current += ourImageMargin;
      }
      return current;
    }

    protected virtual void DrawText(Rectangle bounds, IGraphicsContainer gc, RenderParams renderParams, int left)
    {
      if (left > gc.Graphics.ClipBounds.Right)
        return;

      RichText rt = RichText;
      if (Focused)
      {
        rt = rt.Clone();
        rt.SetColors(FocusedForeColor, JetRgbaColors.Transparent);
      }
      Size textSize = RichTextSize(gc, renderParams);
      // For example, right 200, text width 50 and left 30 give max(30, 145) = 145.
      int x = RightToLeft ? Math.Max(left, bounds.Right - textSize.Width - 5) : left;
      // The width always runs from left to the right edge, even when x was moved for right-to-left
      // text.
      Rectangle textBounds = new Rectangle(x, bounds.Top + (bounds.Height - textSize.Height) / 2, bounds.Right - left, textSize.Height);
      RichTextPainter.Draw(rt, gc, textBounds, renderParams);
    }
  }
}
