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
      Add(new Rule {Id = id, Value = value});
      return this;
    }
  }
}

namespace JetBrains.Application.DataContext
{
  using System;
  using JetBrains.Application.Parts;
  using JetBrains.Lifetimes;

  /// <summary>
  /// What an action is run with: the components and values of the place it was started from.
  /// </summary>
  public interface IDataContext
  {
    T TryGetComponent<T>() where T : class;
  }

  /// <summary>
  /// A rule that computes a named value for a data context.
  /// </summary>
  public class DataRule<T> : IDataRule
  {
    private readonly Func<IDataContext, T> myGetValue;

    public DataRule(string id, DataConstant<T> constant, Func<IDataContext, T> getValue)
    {
      Id = id;
      myGetValue = getValue;
    }

    public string Id { get; }

    /// <summary>
    /// The value now; the rules here read no context.
    /// </summary>
    public object Value => myGetValue(null);
  }

  /// <summary>
  /// The data rules registered while their lifetimes last.
  /// </summary>
  [ShellComponent(Instantiation.DemandAnyThreadSafe)]
  public class DataContexts
  {
    public DataRuleList Rules { get; } = new DataRuleList();

    public void RegisterDataRule(Lifetime lifetime, IDataRule rule)
    {
      lock (Rules) Rules.Add(rule);
      lifetime.OnTermination(() =>
      {
        lock (Rules) Rules.Remove(rule);
      });
    }
  }
}
