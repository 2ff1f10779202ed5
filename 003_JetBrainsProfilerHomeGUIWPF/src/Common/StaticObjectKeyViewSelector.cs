/*
 * Template selector that looks up items of type T in a dictionary that derived classes fill, using
 * T's equality; unmatched or null items fall back to the base selector, which returns null.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

namespace JetBrains.Profiler.Home.GUI.WPF.Common
{
  /// <summary>
  /// Base class for configuration view templates selector
  /// </summary>
  /// <typeparam name="T">Configuration type</typeparam>
  public abstract class StaticObjectKeyViewSelector<T> : DataTemplateSelector
  {
    protected Dictionary<T, DataTemplate> DataTemplatesInternal { get; set; } = new();

    public override DataTemplate SelectTemplate(object item, DependencyObject container)
    {
      if (item is T data && DataTemplatesInternal.TryGetValue(data, out var dataTemplate))
        return dataTemplate;

      return base.SelectTemplate(item, container);
    }
  }
}
