// Stand-in for the maker's UI settings: keeps a window's position and size in a settings property.
using System.Drawing;
using System.Windows;
using System.Windows.Forms;
using JetBrains.DataFlow;
using JetBrains.Lifetimes;

namespace JetBrains.UI.Settings
{
  public static class OwnedDialogPositionExtensions
  {
    /// <summary>
    /// A saved position and size is applied to the window, and every later move or resize is saved
    /// while the lifetime lasts.
    /// </summary>
    public static void BindToSettings(Lifetime lifetime, IProperty<OwnedDialogPosition> setting, Window window, IWin32Window owner)
    {
      var saved = setting.Value;
      if (!saved.Size.IsEmpty)
      {
        window.WindowStartupLocation = WindowStartupLocation.Manual;
        window.Left = saved.Location.X;
        window.Top = saved.Location.Y;
        window.Width = saved.Size.Width;
        window.Height = saved.Size.Height;
      }
      void Save(object sender, System.EventArgs e)
      {
        if (lifetime.IsAlive)
          setting.Value = new OwnedDialogPosition
          {
            Location = new System.Drawing.Point((int) window.Left, (int) window.Top),
            Size = new System.Drawing.Size((int) window.ActualWidth, (int) window.ActualHeight)
          };
      }
      window.LocationChanged += Save;
      window.SizeChanged += Save;
    }
  }
}
