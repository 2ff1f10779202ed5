/*
 * One-way WPF converter that formats a DateTime with ToShortTimeString, which uses the current
 * thread culture rather than the culture argument. ConvertBack throws NotSupportedException.
 */
using JetBrains.Common.UI.WPF.Converters;
using System;
using System.Globalization;
using System.Windows.Data;

namespace JetBrains.Profiler.InternalLauncher.UI.Converters
{
  [ValueConversion(typeof(DateTime), typeof(string))]
  public class Time2ShortConverter : ValueConverter
  {
    protected override object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
      return ((DateTime) value).ToShortTimeString();
    }

    protected override object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
    {
      throw new NotSupportedException();
    }
  }
}
