/*
 * One-way WPF converter that returns the boolean negation of its input. A null or non-boolean
 * value makes the cast throw, and ConvertBack throws NotSupportedException.
 */
using JetBrains.Common.UI.WPF.Converters;
using System;
using System.Globalization;
using System.Windows.Data;

namespace JetBrains.Profiler.InternalLauncher.UI.Converters
{
  [ValueConversion(typeof(bool), typeof(bool))]
  public class NegationConverter : ValueConverter
  {
    protected override object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
      return !((bool)value);
    }

    protected override object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
    {
      throw new NotSupportedException();
    }
  }
}
