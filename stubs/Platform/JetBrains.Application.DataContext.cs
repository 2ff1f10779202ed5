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
