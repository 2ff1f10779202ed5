// Stand-in for the maker's command-line mapper: the attributes that describe options.
using System;

namespace JetBrains.Util.CommandLineMapper.Attributes
{
  [AttributeUsage(AttributeTargets.Class)]
  public sealed class SupportsHelpCommandAttribute : Attribute { }

  [AttributeUsage(AttributeTargets.Class)]
  public sealed class AppNameAttribute : Attribute
  {
    public AppNameAttribute(string name) { Name = name; }

    public string Name { get; }
  }

  [AttributeUsage(AttributeTargets.Field)]
  public sealed class OptionOrderAttribute : Attribute
  {
    public OptionOrderAttribute(int order) { Order = order; }

    public int Order { get; }
  }

  [AttributeUsage(AttributeTargets.Field)]
  public abstract class OptionAttribute : Attribute
  {
    /// <summary>
    /// A keyed option, given as --name=value or --name value.
    /// </summary>
    protected OptionAttribute(string name) { Name = name; }

    /// <summary>
    /// A non-keyed option at the position among the values that no key names.
    /// </summary>
    protected OptionAttribute(int position, string name)
    {
      Position = position;
      Name = name;
    }

    public string Name { get; }
    public int? Position { get; }
    public string HelpText { get; set; }
    public bool IsRequired { get; set; }
  }

  public sealed class FileOptionAttribute : OptionAttribute
  {
    public FileOptionAttribute(string name) : base(name) { }
    public FileOptionAttribute(int position, string name) : base(position, name) { }

    public bool MustExist { get; set; }
  }

  public sealed class DirectoryOptionAttribute : OptionAttribute
  {
    public DirectoryOptionAttribute(string name) : base(name) { }

    public bool MustExist { get; set; }
  }

  public sealed class EnumOptionAttribute : OptionAttribute
  {
    public EnumOptionAttribute(string name, Type enumType) : base(name) { EnumType = enumType; }

    public Type EnumType { get; }
    public object DefaultValue { get; set; }
  }

  public sealed class BoolOptionAttribute : OptionAttribute
  {
    public BoolOptionAttribute(string name) : base(name) { }
  }

  /// <summary>
  /// The rest of the command line after the non-keyed options before it, as one string.
  /// </summary>
  public sealed class NonKeyedTailAttribute : OptionAttribute
  {
    public NonKeyedTailAttribute(int position) : base(position, "<arguments>") { }
  }

  /// <summary>
  /// The options of the class are listed in help apart, under the group's name.
  /// </summary>
  [AttributeUsage(AttributeTargets.Class)]
  public sealed class AdvancedOptionsAttribute : Attribute
  {
    public AdvancedOptionsAttribute(string group) { Group = group; }

    public string Group { get; }
  }

  /// <summary>
  /// A field whose class holds more options of the same command line.
  /// </summary>
  [AttributeUsage(AttributeTargets.Field)]
  public sealed class SubOptionsAttribute : Attribute { }
}
