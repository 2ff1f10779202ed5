/*
 * Turns an element's loaded state into a data provider that follows its Loaded and Unloaded
 * events.
 */
using System.Windows;
using JetBrains.Common.Util.DataPipes;

namespace JetBrains.Common.UI.WPF
{
  public static class DataProviderEx
  {
    /// <summary>
    /// True while the element is loaded.
    /// </summary>
    public static IDataProvider<bool> CreateIsLoadedProvider(FrameworkElement element)
    {
      // Seeded with IsLoaded, because no Loaded event comes for an element that is already loaded.
      var loaded = new DataProperty<bool>(element.IsLoaded);
      element.Loaded += (s, e) => loaded.Value = true;
      element.Unloaded += (s, e) => loaded.Value = false;
      return loaded;
    }
  }
}
