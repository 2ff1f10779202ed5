using System;
using JetBrains.Lifetimes;

namespace JetBrains.Common.Util.DataPipes
{
  public static class SafeDataProviders
  {
    /// <summary>
    /// The selector's result, or the default while the source's value is null.
    /// </summary>
    public static IDataProvider<TResult> TransformSafe<T, TResult>(this IDataProvider<T> source, Func<T, TResult> selector, TResult defaultValue)
      where T : class =>
      source.Transform(value => value == null ? defaultValue : selector(value));

    /// <summary>
    /// Follows the provider the selector gives; the default while the source's value is null.
    /// </summary>
    public static IDataProvider<TResult> SelectSafe<T, TResult>(this IDataProvider<T> source, Func<T, IDataProvider<TResult>> selector)
      where T : class =>
      source.Transform(value => value == null ? ConstructorEx.AsDataProvider(default(TResult)) : selector(value)).Flatten(true);

    /// <summary>
    /// The first provider's value while the condition is false; <see cref="Condition{T}.Else"/> gives
    /// the other one's otherwise.
    /// </summary>
    public static Condition<T> IfFalse<T>(this IDataProvider<bool> condition, IDataProvider<T> whenFalse) => new Condition<T>(condition, whenFalse);

    public sealed class Condition<T>
    {
      private readonly IDataProvider<bool> myCondition;
      private readonly IDataProvider<T> myWhenFalse;

      public Condition(IDataProvider<bool> condition, IDataProvider<T> whenFalse)
      {
        myCondition = condition;
        myWhenFalse = whenFalse;
      }

      public IDataProvider<T> Else(IDataProvider<T> whenTrue) => myCondition.Transform(value => value ? whenTrue : myWhenFalse).Flatten(true);
    }
  }
}
