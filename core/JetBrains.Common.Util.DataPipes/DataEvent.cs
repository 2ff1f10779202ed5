using System;
using JetBrains.Lifetimes;

namespace JetBrains.Common.Util.DataPipes
{
  /// <summary>
  /// A .NET event of a source, handled only while a condition holds.
  /// </summary>
  public sealed class DataEvent<TSource>
  {
    private readonly TSource mySource;
    private readonly Action<TSource, EventHandler> myAdd;
    private readonly Action<TSource, EventHandler> myRemove;

    public DataEvent(TSource source, Action<TSource, EventHandler> add, Action<TSource, EventHandler> remove)
    {
      mySource = source;
      myAdd = add;
      myRemove = remove;
    }

    /// <summary>
    /// The handler is attached whenever <paramref name="whileTrue"/> becomes true and detached when
    /// it becomes false.
    /// </summary>
    public void Subscribe(IDataProvider<bool> whileTrue, Action<EventArgs> handler)
    {
      EventHandler attached = (s, e) => handler(e);
      var isAttached = false;
      whileTrue.Subscribe(Lifetime.Eternal, on =>
      {
        if (on == isAttached) return;
        isAttached = on;
        if (on) myAdd(mySource, attached);
        else myRemove(mySource, attached);
      });
    }
  }

  public static class DataEventEx
  {
    public static DataEvent<TSource> AsDataEvent<TSource>(this TSource source, Action<TSource, EventHandler> add,
      Action<TSource, EventHandler> remove) => new DataEvent<TSource>(source, add, remove);
  }
}
