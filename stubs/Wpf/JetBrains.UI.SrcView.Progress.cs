// Stand-in for the maker's system progress dialog: a small window with a progress bar that follows a
// progress indicator.
using System;
using System.Windows.Forms;
using JetBrains.Application.Progress;
using JetBrains.Application.Threading;
using JetBrains.DataFlow;
using JetBrains.Lifetimes;

namespace JetBrains.UI.SrcView.Progress
{
  public sealed class SystemProgressDialog : IDisposable
  {
    private readonly JetDispatcher myDispatcher;
    private readonly Form myForm;
    private readonly ProgressBar myBar = new ProgressBar {Dock = DockStyle.Fill, Maximum = 1000};

    public SystemProgressDialog(JetDispatcher dispatcher, IWin32Window owner)
    {
      myDispatcher = dispatcher;
      myForm = new Form {Width = 400, Height = 80, FormBorderStyle = FormBorderStyle.FixedDialog, ControlBox = false};
      myForm.Controls.Add(myBar);
      var lifetime = Lifetime.Eternal;
      Title.Change.Advise(lifetime, a => myForm.Text = a.New);
      IsMarquee.Change.Advise(lifetime, a => myBar.Style = a.New ? ProgressBarStyle.Marquee : ProgressBarStyle.Continuous);
      IsRunning.Change.Advise(lifetime, a =>
      {
        if (a.New) myForm.Show(owner);
        else myForm.Hide();
        WindowHandle.Value = a.New ? myForm.Handle : IntPtr.Zero;
      });
    }

    public IProperty<string> Title { get; } = new Property<string>("Title");
    public IProperty<bool> IsEstimatingTime { get; } = new Property<bool>("IsEstimatingTime");
    public IProperty<bool> IsCancelable { get; } = new Property<bool>("IsCancelable");
    public IProperty<bool> IsMarquee { get; } = new Property<bool>("IsMarquee");
    public IProperty<bool> IsShownWithoutDelay { get; } = new Property<bool>("IsShownWithoutDelay");
    public IProperty<bool> IsRunning { get; } = new Property<bool>("IsRunning");
    public IProperty<IntPtr> WindowHandle { get; } = new Property<IntPtr>("WindowHandle");

    public void BindToProgressIndicator(Lifetime lifetime, ProgressIndicator indicator)
    {
      Action update = () => myDispatcher.BeginInvoke("SystemProgressDialog",
        () => myBar.Value = indicator.Units > 0 ? (int) (1000 * indicator.Done / indicator.Units) : 0);
      indicator.Changed += update;
      lifetime.OnTermination(() => indicator.Changed -= update);
    }

    public void Dispose() => myDispatcher.BeginInvoke("SystemProgressDialog.Dispose", myForm.Dispose);
  }
}
