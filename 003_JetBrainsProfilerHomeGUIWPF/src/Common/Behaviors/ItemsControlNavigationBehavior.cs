/*
 * Makes Up and Down move the selection by one item in a ListBox or DataGrid. A control-specific
 * strategy is chosen on attach, and the keys are handled in the preview phase so the control's own
 * arrow handling does not run. With no selection, either key selects the first item. At either end
 * the selection stays put instead of wrapping.
 */
using System;
using System.Collections;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Interactivity;
using JetBrains.Annotations;

namespace JetBrains.Profiler.Home.GUI.WPF.Common.Behaviors;

public class ItemsControlNavigationBehavior : Behavior<UIElement>
{
  /// <summary>
  /// This is null before attach and after detach, and SelectPrevious and SelectNext then do
  /// nothing.
  /// </summary>
  private ISelectingStrategy mySelectingStrategy;

  protected override void OnAttached()
  {
    base.OnAttached();
    switch (AssociatedObject)
    {
      case ListBox listBox:
        mySelectingStrategy = new ListBoxSelectingStrategy(listBox);
        break;
      case DataGrid dataGrid:
        mySelectingStrategy = new DataGridSelectingStrategy(dataGrid);
        break;
      default:
        // Any other element type makes attaching throw, so the behavior works only on a ListBox or
        // DataGrid.
        throw new NotSupportedException("Control of type " + AssociatedObject.GetType().FullName + " is not supported.");
    }

    AssociatedObject.PreviewKeyDown += PreviewKeyDown;
  }

  protected override void OnDetaching()
  {
    AssociatedObject.PreviewKeyDown -= PreviewKeyDown;
    mySelectingStrategy = null;
    base.OnDetaching();
  }

  private void PreviewKeyDown(object sender, KeyEventArgs e)
  {
    // Keys already handled by an earlier preview handler are left alone.
    if (e.Handled)
      return;

    switch (e.Key)
    {
      case Key.Up:
        SelectPrevious();
        break;
      case Key.Down:
        SelectNext();
        break;
      default:
        // Other keys return without setting Handled, so typing and other navigation keys still
        // reach the control.
        return;
    }

    e.Handled = true;
  }

  private void SelectPrevious()
  {
    mySelectingStrategy?.SelectPrevious();
  }

  private void SelectNext()
  {
    mySelectingStrategy?.SelectNext();
  }

  private class ListBoxSelectingStrategy : ISelectingStrategy
  {
    private readonly ListBox myListBox;

    public ListBoxSelectingStrategy([NotNull] ListBox listBox)
      => myListBox = listBox ?? throw new ArgumentNullException(nameof(listBox));

    public void SelectPrevious()
    {
      if (myListBox.Items.Count <= 0)
        return;

      var selectedIndex = myListBox.SelectedIndex;
      // With no selection, Up selects the first item rather than the last.
      if (selectedIndex < 0)
      {
        myListBox.SelectedIndex = 0;
        return;
      }

      // At index 0, Up leaves the selection unchanged.
      if (selectedIndex > 0)
        myListBox.SelectedIndex = selectedIndex - 1;
    }

    public void SelectNext()
    {
      if (myListBox.Items.Count <= 0)
        return;

      var selectedIndex = myListBox.SelectedIndex;
      if (selectedIndex < 0)
      {
        myListBox.SelectedIndex = 0;
        return;
      }

      // Example: with 5 items, Down at index 4 does nothing, and at index 3 it selects index 4.
      if (selectedIndex < myListBox.Items.Count - 1)
        myListBox.SelectedIndex = selectedIndex + 1;
    }
  }

  private class DataGridSelectingStrategy : ISelectingStrategy
  {
    private readonly DataGrid myDataGrid;

    public DataGridSelectingStrategy([NotNull] DataGrid dataGrid)
      => myDataGrid = dataGrid ?? throw new ArgumentNullException(nameof(dataGrid));

    public void SelectPrevious()
    {
      if (GetCount(myDataGrid.Items, true) <= 0)
        return;

      var selectedIndex = myDataGrid.SelectedIndex;
      if (selectedIndex < 0)
      {
        myDataGrid.SelectedIndex = 0;
      }
      else if (selectedIndex > 0)
      {
        myDataGrid.SelectedIndex = selectedIndex - 1;
      }

      // This scrolls even when the selection did not change, so pressing a key at either end
      // brings the selected row back into view.
      myDataGrid.ScrollIntoView(myDataGrid.SelectedItem, myDataGrid.CurrentColumn);
    }

    public void SelectNext()
    {
      var count = GetCount(myDataGrid.Items, true);
      if (count <= 0)
        return;

      var selectedIndex = myDataGrid.SelectedIndex;
      if (selectedIndex < 0)
      {
        myDataGrid.SelectedIndex = 0;
      }
      else if (selectedIndex < count - 1)
      {
        myDataGrid.SelectedIndex = selectedIndex + 1;
      }

      myDataGrid.ScrollIntoView(myDataGrid.SelectedItem, myDataGrid.CurrentColumn);
    }

    /// <summary>
    /// Takes Count from an ICollection or CollectionView when one is available, and otherwise
    /// enumerates the items. With allowSlow false it reports only whether any item exists, as 1 or
    /// 0.
    /// </summary>
    private int GetCount(IEnumerable values, bool allowSlow)
    {
      return values switch
      {
        ICollection c => c.Count,
        CollectionView cv => cv.Count,
        null => 0,
        not null when allowSlow => values.Cast<object>().Count(),
        _ when !allowSlow => values.Cast<object>().Any() ? 1 : 0,
        _ => 0
      };
    }
  }

  private interface ISelectingStrategy
  {
    void SelectPrevious();

    void SelectNext();
  }
}
