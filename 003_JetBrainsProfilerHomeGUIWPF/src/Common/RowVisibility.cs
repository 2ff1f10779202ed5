/*
 * Attached IsRowVisible that shows or collapses an element and, for rows past the first, also
 * shrinks its Grid row to zero height. The row's previous height is kept in a private attached
 * property on the element itself and put back when the element is shown again. Because the default
 * is true, setting true on a fresh element fires no callback.
 */
using System.Windows;
using System.Windows.Controls;
using JetBrains.Common.UI.WPF;

namespace JetBrains.Profiler.Home.GUI.WPF.Common
{
  public class RowVisibility
  {
    public static readonly DependencyProperty IsRowVisibleProperty = DependencyProperty.RegisterAttached(
      "IsRowVisible", typeof(bool), typeof(RowVisibility),
      new PropertyMetadata(true, IsRowVisibleChanged));

    public static void SetIsRowVisible(DependencyObject element, bool value)
    {
      element.SetValue(IsRowVisibleProperty, value);
    }

    public static bool GetIsRowVisible(DependencyObject element)
    {
      return (bool)element.GetValue(IsRowVisibleProperty);
    }

    /// <summary>
    /// Null until the element is first hidden; a height is restored only when one was stored.
    /// </summary>
    private static readonly DependencyProperty PrevRowHeightProperty = DependencyProperty.RegisterAttached(
      "PrevRowHeight", typeof(GridLength?), typeof(RowVisibility),
      new PropertyMetadata(null));

    private static void SetPrevRowHeight(DependencyObject element, GridLength? value)
    {
      element.SetValue(PrevRowHeightProperty, value);
    }

    private static GridLength? GetPrevRowHeight(DependencyObject element)
    {
      return (GridLength?)element.GetValue(PrevRowHeightProperty);
    }

    private static void IsRowVisibleChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
      if (d is not UIElement element)
        return;

      var isVisible = (bool)e.NewValue;

      element.Visibility = isVisible ? Visibility.Visible : Visibility.Collapsed;

      // An element in row 0 only has its Visibility toggled.
      var row = Grid.GetRow(element);
      if (row <= 0)
        return;

      var grid = d.FindVisualParent<Grid>();
      // Guards the index: Grid.Row 3 needs at least four row definitions.
      if (grid is null || grid.RowDefinitions.Count < row + 1)
        return;

      if (isVisible)
      {
        // revert to prev height
        GridLength? prevHeight = GetPrevRowHeight(element);
        if (prevHeight.HasValue)
        {
          grid.RowDefinitions[row].Height = prevHeight.Value;
        }
      }
      else
      {        
        // store current height
        SetPrevRowHeight(element, grid.RowDefinitions[row].Height);
        // For example, a row of height Auto is stored as Auto, set to 0, and set back to Auto when
        // the element is shown.
        grid.RowDefinitions[row].Height = new GridLength(0);
      }
    }
  }
}
