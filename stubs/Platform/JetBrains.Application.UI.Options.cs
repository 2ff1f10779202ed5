// Stand-in for the maker's options dialog framework: the attribute that registers an options page
// and the page contract the dialog calls.
using System;

namespace JetBrains.Application.UI.Options
{
  public enum OptionPageNestingType
  {
    InsideParentGroup
  }

  [AttributeUsage(AttributeTargets.Class)]
  public sealed class OptionsPageAttribute : Attribute
  {
    public OptionsPageAttribute(string id, string name, Type icon)
    {
    }

    public string ParentId { get; set; }
    public double Sequence { get; set; }
    public OptionPageNestingType NestingType { get; set; }
    public string HelpKeyword { get; set; }
    public Type NameResourceType { get; set; }
    public string NameResourceName { get; set; }
  }

  /// <summary>
  /// What the options dialog asks of a page: its id, and to store its values when the dialog is
  /// accepted.
  /// </summary>
  public interface IOptionsPage
  {
    string Id { get; }
    bool OnOk();
  }

  /// <summary>
  /// Makes the validators of an options page's fields.
  /// </summary>
  public sealed class ValidatorFactoryHelper
  {
  }
}
