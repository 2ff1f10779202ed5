// Stand-in for the maker's tab strip view model: items, the selected one, and its change event.
using System;
using System.Collections.ObjectModel;

namespace JetBrains.Application.UI.Controls.TabStripView
{
  public enum TabStripOpenTabMode
  {
    Default,
    PreviewTab
  }

  public class TabStripViewModel
  {
    private TabStripItem mySelectedItem;

    public TabStripOpenTabMode OpenTabMode { get; set; }

    public ObservableCollection<TabStripItem> Items { get; } = new ObservableCollection<TabStripItem>();

    public TabStripItem SelectedItem
    {
      get => mySelectedItem;
      set
      {
        if (mySelectedItem == value) return;
        mySelectedItem = value;
        SelectedItemChanged?.Invoke(this, EventArgs.Empty);
      }
    }

    public event EventHandler SelectedItemChanged;
  }

  public class TabStripItem
  {
    private readonly TabStripViewModel myOwner;

    public TabStripItem(TabStripViewModel owner) { myOwner = owner; }

    public bool Closable { get; set; }
    public bool Pinnable { get; set; }
    public object Content { get; set; }
    public object Header { get; set; }
    public object Tooltip { get; set; }

    /// <summary>
    /// Selecting an item makes it the strip's selected item.
    /// </summary>
    public bool IsSelected
    {
      get => myOwner.SelectedItem == this;
      set
      {
        if (value) myOwner.SelectedItem = this;
        else if (IsSelected) myOwner.SelectedItem = null;
      }
    }
  }
}
