/*
 * Binding converter that ignores the bound value and returns the text that NamingProvider gives
 * for the string ConverterParameter. It derives from DependencyObject so that NamingProvider can
 * itself be bound.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using JetBrains.Profiler.Editor.Windows.ViewModel.Interface;

namespace JetBrains.Profiler.Home.GUI.WPF.Common.Converters
{
  public class ConstNamingProviderConverter : DependencyObject, IValueConverter
  {
    public static readonly DependencyProperty NamingProviderProperty =
      DependencyProperty.Register("NamingProvider", typeof(INamingProvider), typeof(ConstNamingProviderConverter), new PropertyMetadata(null));

    public INamingProvider NamingProvider
    {
      get => (INamingProvider)GetValue(NamingProviderProperty);
      set => SetValue(NamingProviderProperty, value);
    }

    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
      // A missing provider or a non-string parameter yields null rather than an exception.
      if (NamingProvider == null)
        return null;

      var localizationConstant = parameter as string;
      if (localizationConstant == null)
        return null;

      return NamingProvider[localizationConstant];
    }

    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
    {
      // One-way only; converting back always throws.
      throw new NotSupportedException();
    }
  }
}
