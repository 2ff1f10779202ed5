/*
 * A base behavior that publishes its element through a data provider only while the element is
 * both attached and loaded, and clears it on unload or detach.
 */
using System.Windows;
using System.Windows.Interactivity;
using JetBrains.Common.Util.DataPipes;

namespace JetBrains.Common.UI.WPF.Transforms.Behaviors
{
  /// <summary>
  /// The associated element is provided while it is attached and loaded, null otherwise.
  /// </summary>
  public abstract class BehaviorWithLoadTracking<T> : Behavior<T> where T : FrameworkElement
  {
    private readonly DataProperty<T> myAssociatedObject = new DataProperty<T>();

    protected IDataProvider<T> AssociatedObjectProvider => myAssociatedObject;

    protected override void OnAttached()
    {
      base.OnAttached();
      AssociatedObject.Loaded += OnLoaded;
      AssociatedObject.Unloaded += OnUnloaded;
      // An element that is already loaded raises no Loaded event, so the value has to be set here.
      if (AssociatedObject.IsLoaded) myAssociatedObject.Value = AssociatedObject;
    }

    protected override void OnDetaching()
    {
      AssociatedObject.Loaded -= OnLoaded;
      AssociatedObject.Unloaded -= OnUnloaded;
      // Cleared on detach, so that subscribers stop seeing the element even if it stays loaded.
      myAssociatedObject.Value = null;
      base.OnDetaching();
    }

    private void OnLoaded(object sender, RoutedEventArgs e) => myAssociatedObject.Value = AssociatedObject;

    private void OnUnloaded(object sender, RoutedEventArgs e) => myAssociatedObject.Value = null;
  }
}
