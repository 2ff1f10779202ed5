/*
 * A base converter that routes WPF's IValueConverter calls to protected abstract methods, so
 * subclasses implement both directions without making them public.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace JetBrains.Common.UI.WPF.Converters
{
  public abstract class ValueConverter : IValueConverter
  {
    protected abstract object Convert(object value, Type targetType, object parameter, CultureInfo culture);

    protected abstract object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture);

    /// <summary>
    /// The explicit implementations keep the interface methods off the class's public surface.
    /// </summary>
    object IValueConverter.Convert(object value, Type targetType, object parameter, CultureInfo culture) =>
      Convert(value, targetType, parameter, culture);

    object IValueConverter.ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) =>
      ConvertBack(value, targetType, parameter, culture);
  }
}
