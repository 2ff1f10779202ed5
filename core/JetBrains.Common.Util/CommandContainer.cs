using System;
using System.ComponentModel;
using System.Linq.Expressions;
using System.Windows.Input;

namespace JetBrains.Common.Util
{
  /// <summary>
  /// A command that a view model hands to its view, enabled as its source allows.
  /// </summary>
  public interface ICommandContainer : ICommand
  {
  }

  public static class PropertyChangedEx
  {
    /// <summary>
    /// Tells the handlers that the property the expression names has changed.
    /// </summary>
    public static void Raise<T>(this PropertyChangedEventHandler handler, object sender, Expression<Func<T>> property) =>
      handler?.Invoke(sender, new PropertyChangedEventArgs(((MemberExpression)property.Body).Member.Name));
  }
}
