/*
 * Handles a DataGrid's header-click sorting by building sort descriptions in a private, item-less
 * list view. After each click it publishes that view's comparer through the bindable SortComparer
 * property. A plain click sorts by the clicked column alone, Shift adds or toggles a column in a
 * multi-column sort, and Ctrl clears the sort.
 */
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Interactivity;
using JetBrains.Profiler.Home.Presentation.ViewModels;

namespace JetBrains.Profiler.Home.GUI.WPF.Common.Behaviors;

public class DataGridSortBehavior : Behavior<DataGrid>
{
  public static readonly DependencyProperty SortComparerProperty =
    DependencyProperty.Register(nameof(SortComparer), typeof(IComparer), typeof(DataGridSortBehavior), new PropertyMetadata(null));

  /// <summary>
  /// The source is an empty array, so this view holds no items and is used only to turn sort
  /// descriptions into a comparer.
  /// </summary>
  private readonly ListCollectionView myCollectionView = new(new RunningProcessVm[0]);

  public IComparer SortComparer
  {
    get => (IComparer)GetValue(SortComparerProperty);
    set => SetValue(SortComparerProperty, value);
  }

  protected override void OnAttached()
  {
    base.OnAttached();
    AssociatedObject.Sorting += OnDataGridSorting;
  }

  protected override void OnDetaching()
  {
    AssociatedObject.Sorting -= OnDataGridSorting;
    base.OnDetaching();
  }

  private void OnDataGridSorting(object sender, DataGridSortingEventArgs e)
  {
    if (e.Handled)
      return;

    var shouldSortByMultipleProperties = Keyboard.IsKeyDown(Key.LeftShift) || Keyboard.IsKeyDown(Key.RightShift);
    var resetSorting = Keyboard.IsKeyDown(Key.LeftCtrl) || Keyboard.IsKeyDown(Key.RightCtrl);
    var sortDescription = myCollectionView.SortDescriptions.FirstOrDefault(d => d.PropertyName == e.Column.SortMemberPath);

    // Without Shift, or with Ctrl, the old descriptions are dropped. The match found above still
    // drives the toggle, so a single-column sort alternates direction.
    if (!shouldSortByMultipleProperties || resetSorting || myCollectionView.SortDescriptions.Count == 0)
      myCollectionView.SortDescriptions.Clear();

    // Ctrl returns right after clearing, so the clicked column is not added and the published
    // comparer has no sort descriptions.
    if (resetSorting)
    {
      SortComparer = new ComparerWrapper(myCollectionView.Comparer);
      return;
    }

    // Example: with Shift held, [Name asc, Id asc] and a click on Id becomes [Name asc, Id desc]
    // in place. Without Shift, the same click leaves only [Id desc].
    if (sortDescription.PropertyName != null)
    {
      var index = myCollectionView.SortDescriptions.IndexOf(sortDescription);
      sortDescription = ToggleSortDirection(sortDescription);

      // The index is -1 when the list was cleared above, so the toggled description becomes the
      // only entry.
      if (index >= 0)
      {
        myCollectionView.SortDescriptions.RemoveAt(index);
        myCollectionView.SortDescriptions.Insert(index, sortDescription);
      }
      else
      {
        myCollectionView.SortDescriptions.Add(sortDescription);
      }
    }
    else
    {
      // A column not sorted yet starts ascending. With Shift, it is appended last and so has the
      // lowest priority.
      sortDescription = new SortDescription(e.Column.SortMemberPath, ListSortDirection.Ascending);
      myCollectionView.SortDescriptions.Add(sortDescription);
    }

    // A new wrapper object differs from the previous value, so SortComparer raises a change on
    // every click.
    SortComparer = new ComparerWrapper(myCollectionView.Comparer);
  }

  private SortDescription ToggleSortDirection(SortDescription sortDescription)
  {
    return new SortDescription(sortDescription.PropertyName,
      sortDescription.Direction == ListSortDirection.Ascending ? ListSortDirection.Descending : ListSortDirection.Ascending);
  }

  private class ComparerWrapper : IComparer
  {
    private readonly IComparer myComparer;

    public ComparerWrapper(IComparer comparer)
      => myComparer = comparer;

    public int Compare(object x, object y)
    {
      return myComparer.Compare(x, y);
    }
  }
}
