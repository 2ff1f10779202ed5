// Stand-in for the maker's data contexts: rules that hand named values to actions.
using System.Collections.Generic;

namespace JetBrains.Application.DataContext
{
  public class DataConstant<T>
  {
    public DataConstant(string id) { Id = id; }

    public string Id { get; }
  }

  public interface IDataRule
  {
    string Id { get; }
    object Value { get; }
  }

  public interface IDataRuleProvider
  {
    IEnumerable<IDataRule> GetDataRules();
  }

  public static class DataRules
  {
    public static DataRuleList AddRule<T>(string id, DataConstant<T> constant, T value) => new DataRuleList().AddRule(id, constant, value);
  }

  public sealed class DataRuleList : List<IDataRule>
  {
    private sealed class Rule : IDataRule
    {
      public string Id { get; set; }
      public object Value { get; set; }
    }

    public DataRuleList AddRule<T>(string id, DataConstant<T> constant, T value)
    {
      Add(new Rule {Id = constant.Id, Value = value});
      return this;
    }
  }
}

namespace JetBrains.Application.DataContext
{
  using System;
  using System.Collections.Generic;
  using System.Linq;
  using JetBrains.Application.Components;
  using JetBrains.Application.Parts;
  using JetBrains.Lifetimes;
  using ShellComponentAttribute = JetBrains.Application.ShellComponentAttribute;

  /// <summary>
  /// The data an action sees: values by constant.
  /// </summary>
  public interface IDataContext
  {
    T GetData<T>(DataConstant<T> constant) where T : class;
  }

  /// <summary>
  /// A rule that computes a named value; the rules here read no context.
  /// </summary>
  public class DataRule<T> : IDataRule
  {
    private readonly Func<IDataContext, T> myGetValue;

    public DataRule(string id, DataConstant<T> constant, Func<IDataContext, T> getValue)
    {
      Id = constant.Id;
      myGetValue = getValue;
    }

    public string Id { get; }

    public object Value => myGetValue(null);
  }

  /// <summary>
  /// The data rules of the shell: each gives a constant's value when a context is asked for it.
  /// </summary>
  [ShellComponent(Instantiation.DemandAnyThreadSafe)]
  public class DataContexts
  {
    private readonly Dictionary<string, Func<IDataContext, object>> myRules = new Dictionary<string, Func<IDataContext, object>>();

    public void RegisterDataRule<T>(Lifetime lifetime, string name, DataConstant<T> constant, Func<IDataContext, T> rule) where T : class =>
      lifetime.Bracket(() => myRules[constant.Id] = c => rule(c), () => myRules.Remove(constant.Id));

    public void RegisterDataRule(Lifetime lifetime, IDataRule rule) =>
      lifetime.Bracket(() => myRules[rule.Id] = c => rule.Value, () => myRules.Remove(rule.Id));

    /// <summary>
    /// A context with the given values over the registered rules.
    /// </summary>
    public IDataContext CreateContext(params KeyValuePair<object, object>[] values) => new Context(this, values.ToDictionary(p => p.Key, p => p.Value));

    private sealed class Context : IDataContext
    {
      private readonly DataContexts myRules;
      private readonly Dictionary<object, object> myValues;

      public Context(DataContexts rules, Dictionary<object, object> values)
      {
        myRules = rules;
        myValues = values;
      }

      public T GetData<T>(DataConstant<T> constant) where T : class
      {
        if (myValues.TryGetValue(constant, out var value)) return value as T;
        return myRules.myRules.TryGetValue(constant.Id, out var rule) ? rule(this) as T : null;
      }
    }
  }

  public static class ApplicationDataConstants
  {
    /// <summary>
    /// The container the actions take their components from.
    /// </summary>
    public static readonly DataConstant<IComponentContainer> ComponentContainerForFactoring = new DataConstant<IComponentContainer>("ComponentContainerForFactoring");
  }

  public sealed class ComponentContainerForFactoring : IComponentContainer
  {
    private readonly IComponentContainer myContainer;

    public ComponentContainerForFactoring(IComponentContainer container) { myContainer = container; }

    public T TryGetComponent<T>() where T : class => myContainer.TryGetComponent<T>();
  }

  public static class DataContextComponentEx
  {
    public static T TryGetComponent<T>(this IDataContext context) where T : class =>
      context.GetData(ApplicationDataConstants.ComponentContainerForFactoring)?.TryGetComponent<T>();

    public static T GetComponent<T>(this IDataContext context) where T : class =>
      context.TryGetComponent<T>() ?? throw new InvalidOperationException($"No component {typeof(T).FullName} in the data context");
  }
}
