// Stand-in for the maker's popup menus: a menu is shown by whoever presents menus on this host;
// with none (the console) it is not shown.
using System;
using JetBrains.Application.Parts;
using JetBrains.DataFlow;

namespace JetBrains.Application.UI.Controls.JetPopupMenu
{
  public sealed class JetPopupMenu
  {
    public enum ShowWhen
    {
      WithDelay
    }

    public IProperty<KeyboardAccelerationFlags> KeyboardAcceleration { get; } = new Property<KeyboardAccelerationFlags>("KeyboardAcceleration");
    public IProperty<WindowlessControlAutomation> Caption { get; } = new Property<WindowlessControlAutomation>("Caption");
    public SimpleMenuItem[] Items { get; private set; } = new SimpleMenuItem[0];

    public void SetItems(SimpleMenuItem[] items) => Items = items;
  }

  [ShellComponent(Instantiation.DemandAnyThreadSafe)]
  public sealed class JetPopupMenus
  {
    /// <summary>
    /// Set by a UI engine that can show popup menus.
    /// </summary>
    public static Action<JetPopupMenu> Presenter { get; set; }

    public JetPopupMenu Create() => new JetPopupMenu();

    public void Show(JetPopupMenu menu, JetPopupMenu.ShowWhen when, object owner) => Presenter?.Invoke(menu);
  }
}
