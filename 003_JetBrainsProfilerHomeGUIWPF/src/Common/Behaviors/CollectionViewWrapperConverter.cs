/*
 * Wraps a bound sequence in a list view that reports it can sort but keeps no sort descriptions.
 * Values that are not sequences convert to null, and converting back is not supported.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Globalization;
using System.Windows.Data;
using JetBrains.Annotations;

namespace JetBrains.Profiler.Home.GUI.WPF.Common.Behaviors;

public class CollectionViewWrapperConverter : IValueConverter
{
  public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
  {
    if (value is not IEnumerable enumerable)
      return null;

    return new CollectionViewEx(enumerable);
  }

  public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
  {
    throw new NotSupportedException();
  }
}

public class CollectionViewEx : ListCollectionView
{
  /// <summary>
  /// The sequence must also implement IList, because the cast throws InvalidCastException
  /// otherwise.
  /// </summary>
  public CollectionViewEx([NotNull] IEnumerable collection)
    : base((IList)collection)
  {
  }

  /// <summary>
  /// Each read returns a new empty collection, so descriptions added through this property are not
  /// kept by the view.
  /// </summary>
  public override SortDescriptionCollection SortDescriptions => new();

  public override bool CanSort => true;
}
