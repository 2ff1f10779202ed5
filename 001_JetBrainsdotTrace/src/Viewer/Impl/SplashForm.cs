/*
 * Borderless splash window that paints a single image through a layered-window helper. The
 * constructor sizes the form to the image and centers it on the screen. Each time the form becomes
 * visible, OnVisibleChanged draws the image at the origin and pushes it to the window's current
 * location and size.
 */
using System.Drawing;
using System.Windows.Forms;
using JetBrains.UI.Utils;
using JetBrains.Util.Media;
using JetBrains.Util.NetFX.Interop;
using System;

namespace JetBrains.dotTrace.Viewer.Impl
{
  internal class SplashForm : Form
  {
    private readonly Image myImage;
    private readonly Rectangle myRect;

    protected override CreateParams CreateParams
    {
      get
      {
        var cp = base.CreateParams;
        cp.Style = int.MinValue; // WS_POPUP
        cp.ExStyle = 0x80080; // WS_EX_TOOLWINDOW | WS_EX_LAYERED;
        return cp;
      }
    }

    protected override void OnVisibleChanged(EventArgs e)
    {
      // Hiding the form needs no repaint.
      if (!Visible)
        return;

      Helpers.ShowLayered(
              Handle,
              new JetPhysicalRect(
                  AvalonAndWinFormsInterop.ToJetPhysicalPoint(Location),
                  AvalonAndWinFormsInterop.ToJetPhysicalSize(Size)),
              graphics => graphics.DrawImage(myImage, myRect));
    }

    public SplashForm(Image image)
    {
      myImage = image;
      myRect = new Rectangle(0, 0, myImage.Width, myImage.Height);
      Height = myImage.Height;
      Width = myImage.Width;
      CenterToScreen();
    }
  }
}
