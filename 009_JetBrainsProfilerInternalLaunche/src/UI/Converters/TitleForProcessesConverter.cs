/*
 * One-way WPF converter that wraps a string count into a heading, so "3" becomes "Processes (3)"
 * and null becomes "Processes ()". ConvertBack throws NotSupportedException.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using JetBrains.Common.UI.WPF.Converters;

namespace JetBrains.Profiler.InternalLauncher.UI.Converters
{
  [ValueConversion(typeof(bool), typeof(bool))]
  public class TitleForProcessesConverter : ValueConverter
  {
    protected override object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
      var procsCount = (string) value;
      return "Processes (" + procsCount + ")";
    }

    protected override object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
    {
      throw new NotSupportedException();
    }
  }
}
