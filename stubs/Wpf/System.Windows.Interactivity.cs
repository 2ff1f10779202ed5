// Stand-in for the System.Windows.Interactivity package (no registry here serves it or its
// successor): a behaviour attached to one element.
using System.Windows;

namespace System.Windows.Interactivity
{
  public abstract class Behavior<T> : DependencyObject where T : DependencyObject
  {
    public T AssociatedObject { get; private set; }

    protected virtual void OnAttached()
    {
    }

    protected virtual void OnDetaching()
    {
    }
  }
}
