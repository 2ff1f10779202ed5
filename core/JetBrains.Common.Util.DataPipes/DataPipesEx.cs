using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using JetBrains.DataFlow;
using JetBrains.Lifetimes;

namespace JetBrains.Common.Util.DataPipes
{
  /// <summary>
  /// A notifier whose value a view may set.
  /// </summary>
  public interface IWriteableDataNotifier<T> : IDataNotifier<T>
  {
    new T Value { get; set; }
  }

  public interface IDataSignalController : IDataSignal
  {
    void Fire();
  }

  /// <summary>
  /// A controller fed from any thread; every raised value reaches the subscribers.
  /// </summary>
  public interface IAsyncDataController<T> : IDataProvider<T>
  {
    void RaiseChanged(T value);
  }

  /// <summary>
  /// Lets a transform wait for work that a newer value cancels.
  /// </summary>
  public interface IExecutionController
  {
    void Wait(Task task);
  }

  public interface ITransformController<in T>
  {
    void RaiseChanged(T value);
  }

  public sealed class DataPipeLifetime
  {
    public DataPipeLifetime(Lifetime lifetime) { Lifetime = lifetime; }

    public Lifetime Lifetime { get; }
  }

  /// <summary>
  /// A pipe whose values are handled on the thread pool.
  /// </summary>
  public sealed class ThreadPoolDataPipe<T>
  {
    internal ThreadPoolDataPipe(IDataProvider<T> source, Lifetime lifetime)
    {
      Source = source;
      Lifetime = lifetime;
    }

    internal IDataProvider<T> Source { get; }
    internal Lifetime Lifetime { get; }
  }

  internal sealed class DataSignal : IDataSignalController
  {
    private readonly DataProperty<int> myCount = new DataProperty<int>();

    public void Subscribe(Lifetime lifetime, Action handler) => myCount.Subscribe(lifetime, _ => handler(), false);

    public void Fire() => myCount.Value++;
  }

  internal sealed class AsyncDataController<T> : IAsyncDataController<T>
  {
    private readonly List<Action<T>> myHandlers = new List<Action<T>>();

    public T Value { get; private set; }

    public void RaiseChanged(T value)
    {
      Action<T>[] handlers;
      lock (myHandlers)
      {
        Value = value;
        handlers = myHandlers.ToArray();
      }
      foreach (var handler in handlers) handler(value);
    }

    public void Subscribe(Lifetime lifetime, Action<T> handler, bool acceptCurrent = true)
    {
      lock (myHandlers) myHandlers.Add(handler);
      lifetime.OnTermination(() =>
      {
        lock (myHandlers) myHandlers.Remove(handler);
      });
      if (acceptCurrent) handler(Value);
    }
  }

  internal sealed class WriteableNotifier<T> : IWriteableDataNotifier<T>
  {
    private readonly DataProperty<T> myValue = new DataProperty<T>();
    private readonly Action<T> mySet;

    public WriteableNotifier(IDataProvider<T> source, Action<T> set)
    {
      mySet = set;
      source.Subscribe(Lifetime.Eternal, value => myValue.Value = value);
      myValue.PropertyChanged += (s, e) => PropertyChanged?.Invoke(this, e);
    }

    public T Value
    {
      get => myValue.Value;
      set => mySet(value);
    }

    public void Subscribe(Lifetime lifetime, Action<T> handler, bool acceptCurrent = true) => myValue.Subscribe(lifetime, handler, acceptCurrent);

    public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
  }

  /// <summary>
  /// A command enabled while its provider allows and run with the provider's value.
  /// </summary>
  internal sealed class CommandContainer<T> : ICommandContainer
  {
    private readonly IDataProvider<T> myProvider;
    private readonly Func<T, bool> myCanExecute;
    private readonly Action<T> myExecute;

    public CommandContainer(IDataProvider<T> provider, Func<T, bool> canExecute, Action<T> execute)
    {
      myProvider = provider;
      myCanExecute = canExecute;
      myExecute = execute;
      provider.Subscribe(Lifetime.Eternal, _ => CanExecuteChanged?.Invoke(this, EventArgs.Empty), false);
    }

    public bool CanExecute(object parameter) => myCanExecute(myProvider.Value);

    public void Execute(object parameter)
    {
      var value = myProvider.Value;
      if (myCanExecute(value)) myExecute(value);
    }

    public event EventHandler CanExecuteChanged;
  }

  public static class DataPipesEx
  {
    /// <summary>
    /// Like Transform, giving <paramref name="best"/> for a null value.
    /// </summary>
    public static IDataProvider<TResult> TransformSafe<T, TResult>(this IDataProvider<T> source, Func<T, TResult> selector, TResult best) =>
      source.Transform(value => value == null ? best : selector(value));

    public static IDataProvider<bool> And(this IDataProvider<bool> left, IDataProvider<bool> right) =>
      left.Combine(right, (l, r) => l && r);

    /// <summary>
    /// A provider that gives the combined value again on each change of either source, even when it
    /// is equal.
    /// </summary>
    public static IDataProvider<TResult> Combine<T1, T2, TResult>(this IDataProvider<T1> first, IDataProvider<T2> second, Func<T1, T2, TResult> combine)
    {
      var result = new AsyncDataController<TResult>();
      result.RaiseChanged(combine(first.Value, second.Value));
      first.Subscribe(Lifetime.Eternal, _ => result.RaiseChanged(combine(first.Value, second.Value)), false);
      second.Subscribe(Lifetime.Eternal, _ => result.RaiseChanged(combine(first.Value, second.Value)), false);
      return result;
    }

    public static IDataProvider<TResult> Combine<T1, T2, T3, T4, TResult>(this IDataProvider<T1> first, IDataProvider<T2> second, IDataProvider<T3> third,
      IDataProvider<T4> fourth, Func<T1, T2, T3, T4, TResult> combine) =>
      first.Combine(second, third, (a, b, c) => (a, b, c)).Combine(fourth, (abc, d) => combine(abc.a, abc.b, abc.c, d));

    public static DataPipeLifetime CreateDataPipeLifetime(this Lifetime lifetime) => new DataPipeLifetime(lifetime);

    /// <summary>
    /// Each value is handed on on the main thread.
    /// </summary>
    public static IDataProvider<T> Guarded<T>(this IDataProvider<T> source, JetBrains.Application.Threading.IThreading threading, string name)
    {
      var result = new AsyncDataController<T>();
      result.RaiseChanged(source.Value);
      source.Subscribe(Lifetime.Eternal, value => threading.Dispatcher.BeginOrInvoke(name, () => result.RaiseChanged(value)), false);
      return result;
    }

    /// <summary>
    /// Values pass on as they come; the stand-in host's main loop runs each handler in turn already.
    /// </summary>
    public static IDataProvider<T> DeferUpdate<T>(this IDataProvider<T> source) => source;

    /// <summary>
    /// A provider that gives a new value each time the signal is raised.
    /// </summary>
    public static IDataProvider<TVoid> ToProvider(this IDataSignal signal)
    {
      var result = new AsyncDataController<TVoid>();
      signal.Subscribe(Lifetime.Eternal, () => result.RaiseChanged(TVoid.Instance));
      return result;
    }

    public static IDataProvider<TResult> Combine<T1, T2, T3, TResult>(this IDataProvider<T1> first, IDataProvider<T2> second, IDataProvider<T3> third,
      Func<T1, T2, T3, TResult> combine) =>
      first.Combine(second, (a, b) => (a, b)).Combine(third, (ab, c) => combine(ab.a, ab.b, c));

    /// <summary>
    /// The value of the provider that the selector gives for the source's value; default for null.
    /// </summary>
    public static IDataProvider<TResult> SelectSafe<T, TResult>(this IDataProvider<T> source, Func<T, IDataProvider<TResult>> selector) where T : class =>
      source.TransformSafe(selector, null).Flatten(true);

    public static ICommandContainer ToCommand(this IDataProvider<bool> canExecute, Action execute) =>
      new CommandContainer<bool>(canExecute, value => value, _ => execute());

    /// <summary>
    /// A command enabled while the value is not null, run with the value.
    /// </summary>
    public static ICommandContainer ToCommand<T>(this IDataProvider<T> source, Action<T> execute) where T : class =>
      new CommandContainer<T>(source, value => value != null, execute);

    public static IWriteableDataNotifier<T> PublishWriteable<T>(this IDataController<T> controller) =>
      new WriteableNotifier<T>(controller, value => controller.Value = value);

    public static IWriteableDataNotifier<T> PublishWriteable<T>(this IDataProvider<T> source, Action<T> set) =>
      new WriteableNotifier<T>(source, set);

    /// <summary>
    /// A controller that follows the property while the lifetime lasts and writes back to it.
    /// </summary>
    public static IDataController<T> ToDataController<T>(this IProperty<T> property, Lifetime lifetime)
    {
      var result = new DataProperty<T>(property.Value);
      property.Change.Advise(lifetime, args => result.Value = args.New);
      result.Subscribe(lifetime, value => property.Value = value, false);
      return result;
    }

    public static IDataProvider<T> Switch<T>(this IDataProvider<T> source) => source;

    public static ThreadPoolDataPipe<T> ToThreadPool<T>(this IDataProvider<T> source, DataPipeLifetime lifetime) =>
      new ThreadPoolDataPipe<T>(source, lifetime.Lifetime);

    /// <summary>
    /// Runs the transform on the thread pool for each value; a newer value cancels the waits of the
    /// one before. The transform raises whether its condition holds.
    /// </summary>
    public static IDataProvider<bool> ControlledTransform<T>(this ThreadPoolDataPipe<T> pipe,
      Action<T, IExecutionController, ITransformController<bool>> transform)
    {
      var result = new AsyncDataController<bool>();
      CancellationTokenSource current = null;
      pipe.Source.Subscribe(pipe.Lifetime, value =>
      {
        var cancel = new CancellationTokenSource();
        Interlocked.Exchange(ref current, cancel)?.Cancel();
        Task.Run(() =>
        {
          try
          {
            transform(value, new ExecutionController(cancel.Token), new TransformController<bool>(result, cancel.Token));
          }
          catch (OperationCanceledException)
          {
          }
        });
      }, false);
      pipe.Lifetime.OnTermination(() => current?.Cancel());
      return result;
    }

    /// <summary>
    /// Values pass on as they come; the stand-in host has no UI thread that values must reach.
    /// </summary>
    public static IDataProvider<T> SwitchToMainThread<T>(this IDataProvider<T> source, bool acceptCurrent) => source;

    private sealed class ExecutionController : IExecutionController
    {
      private readonly CancellationToken myToken;

      public ExecutionController(CancellationToken token) { myToken = token; }

      public void Wait(Task task) => task.Wait(myToken);
    }

    private sealed class TransformController<T> : ITransformController<T>
    {
      private readonly AsyncDataController<T> myResult;
      private readonly CancellationToken myToken;

      public TransformController(AsyncDataController<T> result, CancellationToken token)
      {
        myResult = result;
        myToken = token;
      }

      public void RaiseChanged(T value)
      {
        if (!myToken.IsCancellationRequested) myResult.RaiseChanged(value);
      }
    }
  }

  /// <summary>
  /// The state of an edited value: the error that keeps it from being saved, if any.
  /// </summary>
  public sealed class ValueEditingState
  {
    public static readonly ValueEditingState Valid = new ValueEditingState(null);

    public ValueEditingState(string error) { Error = error; }

    public string Error { get; }
  }

  /// <summary>
  /// An editable copy of a value: saved to the source on the save signal when valid, taken back
  /// from it on the reset signal.
  /// </summary>
  public sealed class ValueEditor<TValue, TEditable>
  {
    internal ValueEditor(IDataController<TEditable> editableValue, IDataProvider<ValueEditingState> editingState)
    {
      EditableValue = editableValue;
      EditingState = editingState;
    }

    public IDataController<TEditable> EditableValue { get; }
    public IDataProvider<ValueEditingState> EditingState { get; }
  }

  public static class DataControllerEditorsEx
  {
    public static ValueEditor<T, T> CreateDataControllerForEditing<T>(this IDataController<T> source, Lifetime lifetime, IDataSignal save, IDataSignal reset) =>
      source.CreateDataControllerForEditing<T, bool>(lifetime, save, reset, DataProviders.True, (v, a) => null);

    public static ValueEditor<T, T> CreateDataControllerForEditing<T, TArg>(this IDataController<T> source, Lifetime lifetime, IDataSignal save,
      IDataSignal reset, IDataProvider<TArg> argument, Func<T, TArg, string> validator)
    {
      var editable = new DataProperty<T>(source.Value);
      var state = editable.Combine(argument, (value, arg) => new ValueEditingState(validator(value, arg)));
      save.Subscribe(lifetime, () =>
      {
        if (state.Value.Error == null) source.Value = editable.Value;
      });
      reset.Subscribe(lifetime, () => editable.Value = source.Value);
      return new ValueEditor<T, T>(editable, state);
    }

    /// <summary>
    /// The first error of the states, or none.
    /// </summary>
    public static IDataProvider<ValueEditingState> MergeChanges(IDataProvider<ValueEditingState>[] states) =>
      states.Aggregate((IDataProvider<ValueEditingState>)new DataProperty<ValueEditingState>(ValueEditingState.Valid),
        (merged, next) => merged.Combine(next, (a, b) => a.Error != null ? a : b));

    public static IDataProvider<bool> ToCanSave(this IDataProvider<ValueEditingState> state) => state.Transform(s => s.Error == null);
  }

  /// <summary>
  /// A signal raised by a .NET event while subscribed to.
  /// </summary>
  internal sealed class CustomSignal : IDataSignal
  {
    private readonly Action<EventHandler> myAdd;
    private readonly Action<EventHandler> myRemove;

    public CustomSignal(Action<EventHandler> add, Action<EventHandler> remove)
    {
      myAdd = add;
      myRemove = remove;
    }

    public void Subscribe(Lifetime lifetime, Action handler)
    {
      EventHandler attached = (s, e) => handler();
      myAdd(attached);
      lifetime.OnTermination(() => myRemove(attached));
    }
  }
}
