/*
 * Button that takes the default Button style by resource reference and never passes the Return key
 * on to the base key handling.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace JetBrains.Profiler.Home.GUI.WPF.Common.Controls.Dialogs
{
  public class DialogButton : Button
  {
    public DialogButton()
    {
      SetResourceReference(StyleProperty, typeof(Button));
    }

    protected override void OnKeyDown(KeyEventArgs e)
    {
      if (e.Key == Key.Return)
        return;

      base.OnKeyDown(e);
    }
  }
}
