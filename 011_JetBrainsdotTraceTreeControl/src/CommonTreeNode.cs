/*
 * Tree row node whose main presentable object may carry clickable images. Mouse events hit-test
 * those images against the content bounds, move them between hot, pressed and normal states, and
 * repaint when a state changes. A press on an image is remembered in myPressedImage and becomes a
 * click only when the release lands on the same image. The same hit test finds the image under a
 * point for tooltips, and DrawPresentableObject lays objects out from left to right.
 */
using System;
using System.Drawing;
using System.Threading.Tasks;
using System.Windows.Forms;
using JetBrains.Annotations;
using JetBrains.Application.UI.Tooltips;
using JetBrains.DataFlow;
using JetBrains.Lifetimes;
using JetBrains.UI;
using JetBrains.UI.Controls;
using JetBrains.UI.RichText;
using JetBrains.UI.SrcView.Tooltips;
using JetBrains.Util;
using JetBrains.Util.Media;
using JetBrains.Util.NetFX.Interop;
using JetBrains.Util.NetFX.Interop.GraphicsContainers;
using JetBrains.Util.RichText;

namespace JetBrains.dotTrace.TreeControl
{
  public abstract class CommonTreeNode : TreeViewRowNode, ITooltipProvider
  {
    /// <summary>
    /// Render settings start with the system menu font family, size, weight and style, converted to
    /// a JetFont.
    /// </summary>
    [NotNull]
    protected IProperty<RenderParams> myRenderParams = new Property<RenderParams>("RenderParams",
      new RenderParams{FontOverride = new JetFont(System.Windows.SystemFonts.MenuFontFamily.Source, System.Windows.SystemFonts.MenuFontSize, JetFontEx.ToJetFontStyles((System.Windows.SystemFonts.MenuFontWeight, System.Windows.SystemFonts.MenuFontStyle)))});

    protected CommonTreeNode()
    {
    }

    /// <summary>
    /// Draws the object clipped to the row width, then moves left past it plus one pixel of gap.
    /// For example, left 10, width 50 and bounds width 40 draw 40 pixels and leave left at 51. A
    /// width of zero or less draws nothing and leaves left unchanged.
    /// </summary>
    protected void DrawPresentableObject(Rectangle bounds, IGraphicsContainer gc, ref int left, [NotNull] PresentableObject presentableObject)
    {
      presentableObject.UpdateFocus(Focused, GetForeColor());

      var width = presentableObject.Width(gc, myRenderParams.Value, bounds.Height);
      if (width > 0)
      {
        var clippedWidth = Math.Min(width, bounds.Width);

        Rectangle objectBounds = new Rectangle(left, bounds.Top, clippedWidth, bounds.Height);

        presentableObject.DrawContent(objectBounds, gc, myRenderParams.Value);

        left = objectBounds.Right + 1;
      }
    }

    protected abstract PresentableObject MainPresentableObject { get; }

    protected override Rectangle GetContentBounds()
    {
      return ContentBounds;
    }

    private ActiveImage GetActiveImage(Point p, out Rectangle imageBound)
    {
      ActiveImage hotImage;
      return GetActiveImage(p, out imageBound, out hotImage);
    }

    /// <summary>
    /// Returns the first image whose bound contains the point, together with that bound, or null
    /// with an empty bound. The hot image is reported only if the loop reaches it before the hit,
    /// because the loop stops at the hit.
    /// </summary>
    private ActiveImage GetActiveImage(Point p, out Rectangle imageBound, out ActiveImage hot)
    {
      hot = null;
      foreach (ActiveImage image in MainPresentableObject.ActiveImages)
      {
        if (image.IsHot)
        {
          hot = image;
        }

        var bounds = GetContentBounds();

        imageBound = MainPresentableObject.GetImageBound(bounds, image);
        if (imageBound.Contains(p))
          return image;
      }

      imageBound = Rectangle.Empty;
      return null;
    }

    /// <summary>
    /// Changed is true when any image was hot or pressed before being reset, so callers repaint
    /// only when something looked different.
    /// </summary>
    private void CleanActiveImages(out bool changed)
    {
      changed = false;
      foreach (ActiveImage image in MainPresentableObject.ActiveImages)
      {
        changed = changed || image.IsHot || image.IsPressed;

        image.IsHot = image.IsPressed = false;
      }
    }

    public override Point MouseLocation { get; protected set; }

    public override void OnMouseLeave(object control, EventArgs e)
    {
      base.OnMouseLeave(control, e);

      HasMouse = false;

      // whether some image needs to be rendered in different state
      bool changed;
      CleanActiveImages(out changed);
      if (changed)
        Invalidate();
    }

    public override void OnMouseEnter(object control, EventArgs e)
    {
      base.OnMouseEnter(control, e);

      HasMouse = true;

      // Enter carries no position, so a move is simulated at the current cursor position, in the
      // control's client coordinates, to set hover state right away.
      var position = TreeControl.PointToClient(Control.MousePosition);
      OnMouseMove(new MouseEventArgs(Control.MouseButtons, 0, position.X, position.Y, 0));
    }

    public override void OnMouseMove(MouseEventArgs e)
    {
      base.OnMouseMove(e);

      ActiveImage activeImage;
      ActiveImage hotOne;
      Rectangle imageBound;

      var invalidate = false;

      activeImage = GetActiveImage(new Point(e.X, e.Y), out imageBound, out hotOne);
      // With no press pending, the hot state moves to the image under the cursor, and is set only
      // while the left button is up.
      if (myPressedImage == null)
      {
        if (hotOne != null)
        {
          if (activeImage == null || activeImage != hotOne)
          {
            hotOne.IsHot = false;
            invalidate = true;
          }
        }
        if (activeImage != null && (Control.MouseButtons & System.Windows.Forms.MouseButtons.Left) == 0)
        {
          invalidate = activeImage.IsHot = true;
        }
      }
      else if (myPressedImage == activeImage)
      {
        invalidate = activeImage.IsPressed = true;
      }
      else
      {
        // Off the pressed image it is drawn released, and not hot, until the cursor comes back.
        myPressedImage.IsHot = myPressedImage.IsPressed = false;
        invalidate = true;
      }

      if (!invalidate)
      {
        // When no image state changed, the control decides whether the move still needs a repaint.
        invalidate = TreeControl.IsNodeReactingOnMouseMove(this, e.Location);
      }

      MouseLocation = e.Location;
      if (invalidate)
      {
        InvalidateOnMouseMove();
      }
    }

    private ActiveImage myPressedImage;

    public override void OnMouseDown(MouseEventArgs e)
    {
      ActiveImage activeImage;
      Rectangle imageBound;
      activeImage = GetActiveImage(new Point(e.X, e.Y), out imageBound);
      if (activeImage != null)
      {
        activeImage.IsPressed = true;
        Invalidate();
      }
      else
        base.OnMouseDown(e);

      // A press outside every image stores null, so the later release raises no click.
      myPressedImage = activeImage;
    }

    public override void OnMouseUp(MouseEventArgs e)
    {
      ActiveImage activeImage;
      Rectangle imageBound;
      bool cleaned;

      // All images are reset first, so nothing stays hot or pressed after release, even if the
      // cursor is still over an image.
      CleanActiveImages(out cleaned);

      activeImage = GetActiveImage(new Point(e.X, e.Y), out imageBound);
      if (myPressedImage == activeImage && myPressedImage != null)
      {
        activeImage.RaiseClick();
      }

      myPressedImage = null;
      Invalidate();
    }

    private bool myHasMouse;

    public override bool HasMouse
    {
      get
      {
        return myHasMouse;
      }
      protected set
      {
        myHasMouse = value;

        // Losing the mouse clears the stored location and repaints.
        if (!HasMouse)
        {
          MouseLocation = Point.Empty;

          InvalidateOnMouseMove();
        }
      }
    }

    Task<ITooltipInfo> ITooltipProvider.GetTooltipAsync(Lifetime lifetime, JetPhysicalPoint point)
    {
      Rectangle imageBound;
      var activeImage = GetActiveImage(AvalonAndWinFormsInterop.ToWinFormsPoint(point), out imageBound);
      // No tooltip is returned when no image is under the point or that image has none; otherwise
      // the tooltip area is the image bound.
      return Task.FromResult(activeImage?.ToolTip == null ? null : (ITooltipInfo)TooltipInfos.FromText(activeImage.ToolTip).FromArea(AvalonAndWinFormsInterop.ToJetPhysicalRect(imageBound), TreeControl));
    }
  }
}
