// Stand-in for the maker's prompt dialog: asks for one value; the validator's message, when it
// gives one, keeps the dialog open.
using System;
using System.Windows.Forms;
using JetBrains.Application.Interop.NativeHook;
using JetBrains.Application.UI.Components;
using JetBrains.Application.UI.Validation;

namespace JetBrains.UI.Controls.Dialogs
{
  public sealed class PromptWinForm : Form
  {
    private readonly IWin32Window myOwner;
    private readonly TextBox myText;

    public PromptWinForm(IWin32Window owner, string title, string label, string defaultValue, Func<string, string> validator,
      IWindowsHookManager hookManager, FormValidators validators, IUIApplication uiApplication)
    {
      myOwner = owner;
      Text = title;
      FormBorderStyle = FormBorderStyle.FixedDialog;
      Width = 360;
      Height = 140;
      var prompt = new Label {Text = label, Left = 10, Top = 10, Width = 320};
      myText = new TextBox {Text = defaultValue, Left = 10, Top = 32, Width = 320};
      var ok = new Button {Text = "OK", Left = 170, Top = 62, DialogResult = DialogResult.OK};
      var cancel = new Button {Text = "Cancel", Left = 255, Top = 62, DialogResult = DialogResult.Cancel};
      ok.Click += (_, __) =>
      {
        var error = validator?.Invoke(myText.Text);
        if (error == null) return;
        MessageBox.Show(this, error, title);
        DialogResult = DialogResult.None;
      };
      Controls.AddRange(new Control[] {prompt, myText, ok, cancel});
      AcceptButton = ok;
      CancelButton = cancel;
    }

    public string Value => myText.Text;

    public new bool ShowDialog() => ShowDialog(myOwner) == DialogResult.OK;
  }
}
