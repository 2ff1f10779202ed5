// Stand-in for the maker's WPF extensions: walking the element tree, and the product icon on windows.
using System.Collections.Generic;
using System.Drawing;
using System.Reflection;
using System.Windows;
using System.Windows.Interop;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using JetBrains.Application.BuildScript.Application;

namespace JetBrains.UI.Extensions
{
  public static class WpfExtensions
  {
    public static Window FindWindow(this DependencyObject element) => element == null ? null : Window.GetWindow(element);

    /// <summary>
    /// The element and everything below it in the visual tree, depth first.
    /// </summary>
    public static IEnumerable<T> FindSelfAndDescendants<T>(this DependencyObject element) where T : DependencyObject
    {
      if (element is T self) yield return self;
      if (!(element is Visual)) yield break;
      for (var i = 0; i < VisualTreeHelper.GetChildrenCount(element); i++)
        foreach (var descendant in FindSelfAndDescendants<T>(VisualTreeHelper.GetChild(element, i)))
          yield return descendant;
    }

    /// <summary>
    /// The window shows the icon of the program that runs.
    /// </summary>
    public static void SetIconWpf(this IWindowBranding branding, Window window)
    {
      var program = Assembly.GetEntryAssembly()?.Location;
      using (var icon = program == null ? null : Icon.ExtractAssociatedIcon(program))
        if (icon != null)
          window.Icon = Imaging.CreateBitmapSourceFromHIcon(icon.Handle, Int32Rect.Empty, BitmapSizeOptions.FromEmptyOptions());
    }
  }
}
