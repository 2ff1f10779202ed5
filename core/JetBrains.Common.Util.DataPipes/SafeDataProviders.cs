using System;
using JetBrains.Lifetimes;

namespace JetBrains.Common.Util.DataPipes
{
  public static class SafeDataProviders
  {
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
