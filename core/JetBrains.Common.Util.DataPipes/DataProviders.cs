/*
 * Factory and extension helpers that build DataProperty-backed providers and link them by
 * subscription. Most helpers seed a new DataProperty with the source's current value and subscribe
 * for the Eternal lifetime. Flatten, FlowInto and ToSink tie their subscriptions to lifetimes
 * instead.
 */
using System;
using JetBrains.DataFlow;
using JetBrains.Lifetimes;

namespace JetBrains.Common.Util.DataPipes
{
  /// <summary>
  /// What a sink last received while its lifetime lasted.
  /// </summary>
  public interface IDataSink<out T>
  {
    /// <summary>
    /// Becomes false once the lifetime given to ToSink ends.
    /// </summary>
    bool IsActive { get; }
    T Value { get; }
  }

  public static class DataProviders
  {
    public static IDataController<T> Create<T>() => new DataProperty<T>();

    public static IDataController<T> Create<T>(T value) => new DataProperty<T>(value);

    /// <summary>
    /// Each read creates a new property, so two reads give distinct instances.
    /// </summary>
    public static IDataProvider<bool> True => new DataProperty<bool>(true);

    public static IDataProvider<bool> False => new DataProperty<bool>(false);

    public static IDataSignalController CreateSignal() => new DataSignal();

    public static IAsyncDataController<T> CreateAsync<T>() => new AsyncDataController<T>();

    public static IDataSignal CreateCustomSignal(Action<EventHandler> add, Action<EventHandler> remove) => new CustomSignal(add, remove);

    /// <summary>
    /// A null provider gives default(T) instead of throwing.
    /// </summary>
    public static T PeekValueOrDefault<T>(this IDataProvider<T> source) => source == null ? default(T) : source.Value;

    public static IDataProvider<T> ToDataProvider<T>(this IProperty<T> property)
    {
      var result = new DataProperty<T>(property.Value);
      property.Change.Advise(Lifetime.Eternal, args => result.Value = args.New);
      return result;
    }

    /// <summary>
    /// A provider that follows the source through the selector.
    /// </summary>
    public static IDataProvider<TResult> Transform<T, TResult>(this IDataProvider<T> source, Func<T, TResult> selector)
    {
      // The selector runs once here and again on each change; acceptCurrent false avoids a second
      // run for the seed. Equal results are dropped: selecting x > 0 over 1 then 2 raises nothing.
      var result = new DataProperty<TResult>(selector(source.Value));
      source.Subscribe(Lifetime.Eternal, value => result.Value = selector(value), false);
      return result;
    }

    /// <summary>
    /// A provider of the value of the provider that the source currently holds.
    /// </summary>
    public static IDataProvider<T> Flatten<T>(this IDataProvider<IDataProvider<T>> source, bool acceptNull)
    {
      var result = new DataProperty<T>();
      LifetimeDefinition inner = null;
      source.Subscribe(Lifetime.Eternal, provider =>
      {
        // Ending the previous inner lifetime stops the old provider writing, so only the current
        // one feeds result.
        inner?.Terminate();
        inner = new LifetimeDefinition();
        // A null provider keeps the last value unless acceptNull is true.
        if (provider != null) provider.Subscribe(inner.Lifetime, value => result.Value = value);
        else if (acceptNull) result.Value = default(T);
      });
      return result;
    }

    public static IDataNotifier<T> Publish<T>(this IDataProvider<T> source)
    {
      var result = new DataProperty<T>();
      source.Subscribe(Lifetime.Eternal, value => result.Value = value);
      return result;
    }

    /// <summary>
    /// The target follows the source while the lifetime lasts, and is reset when it ends.
    /// </summary>
    public static void FlowInto<T>(this IDataProvider<T> source, Lifetime lifetime, IDataController<T> target)
    {
      source.Subscribe(lifetime, value => target.Value = value);
      // The reset to default(T) notifies the target's own subscribers.
      lifetime.OnTermination(() => target.Value = default(T));
    }

    public static IDataSink<T> ToSink<T>(this IDataProvider<T> source, Lifetime lifetime)
    {
      var sink = new Sink<T>(lifetime);
      // acceptCurrent defaults to true, so Value is filled at once.
      source.Subscribe(lifetime, value => sink.Value = value);
      return sink;
    }

    /// <summary>
    /// After the lifetime ends this gives default(T), though Value still holds the last one.
    /// </summary>
    public static T ValueOrDefault<T>(this IDataSink<T> sink) => sink.IsActive ? sink.Value : default(T);

    private sealed class Sink<T> : IDataSink<T>
    {
      private readonly Lifetime myLifetime;

      public Sink(Lifetime lifetime) { myLifetime = lifetime; }

      public bool IsActive => myLifetime.IsAlive;
      public T Value { get; set; }
    }
  }
}
