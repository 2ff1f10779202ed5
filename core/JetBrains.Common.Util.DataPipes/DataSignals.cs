using System;
using JetBrains.Lifetimes;

namespace JetBrains.Common.Util.DataPipes
{
  /// <summary>
  /// Values that come one at a time, to those subscribed while their lifetime lasts.
  /// </summary>
  public interface IDataEvent<out T>
  {
    void Subscribe(Lifetime lifetime, Action<T> handler);
  }

  public interface IDataSignal
  {
    void Subscribe(Lifetime lifetime, Action handler);
  }

  public static class ConstructorEx
  {
    public static IDataProvider<T> AsDataProvider<T>(T value) => new DataProperty<T>(value);
  }

  public static class LifetimeSubscriptionEx
  {
    /// <summary>
    /// The handler gets each value that is not null with a lifetime that ends when the value
    /// changes; an exception in it is logged and does not reach the provider.
    /// </summary>
    public static void SubscribeWithLifetimeSafe<T>(this IDataProvider<T> provider, Lifetime lifetime, Action<Lifetime, T> handler)
      where T : class
    {
      LifetimeDefinition current = null;
      provider.Subscribe(lifetime, value =>
      {
        current?.Terminate();
        current = null;
        if (value == null) return;
        current = lifetime.CreateNested();
        try
        {
          handler(current.Lifetime, value);
        }
        catch (Exception e)
        {
          JetBrains.Util.Logging.Logger.GetLogger("DataPipes").Error(e);
        }
      });
    }
  }
}
