// Stand-in for the maker's command-line mapper: maps a command line onto the fields of an options
// class by their attributes, and makes the help text from them.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;
using JetBrains.Util.CommandLineMapper.Attributes;

namespace JetBrains.Util.CommandLineMapper
{
  public class CommandLineException : Exception
  {
    public CommandLineException(string message) : base(message) { }
  }

  public static class ParserHelpers
  {
    private static readonly string[] ourHelpCommands = {"help", "--help", "-h", "-?", "/?"};

    /// <summary>
    /// The command line starts with the program, which is skipped. Returns null when nothing but the
    /// program or the help command is given; <paramref name="helpMessage"/> is set before any error.
    /// </summary>
    public static T ParseOptions<T>(string commandLine, out string helpMessage) where T : class, new()
    {
      var options = Collect(typeof(T), null).OrderBy(o => o.Order).ToList();
      helpMessage = MakeHelp(typeof(T), options);
      var tokens = Tokenize(commandLine).Skip(1).ToList();
      if (tokens.Count == 0 || (typeof(T).IsDefined(typeof(SupportsHelpCommandAttribute)) && ourHelpCommands.Contains(tokens[0].Text)))
        return null;

      var result = new T();
      var targets = new Dictionary<Type, object> {{typeof(T), result}};
      foreach (var sub in SubOptionFields(typeof(T)))
        sub.SetValue(result, targets[sub.FieldType] = Activator.CreateInstance(sub.FieldType));
      var given = new HashSet<Option>();
      var position = 0;
      for (var i = 0; i < tokens.Count; i++)
      {
        var token = tokens[i];
        var escaped = token.Text == "--" && !token.Quoted;
        if (escaped)
        {
          if (++i == tokens.Count) break;
          token = tokens[i];
        }
        else if (token.Text.StartsWith("-") && !token.Quoted)
        {
          var name = token.Text.TrimStart('-');
          var eq = name.IndexOf('=');
          var value = eq < 0 ? null : name.Substring(eq + 1);
          if (eq >= 0) name = name.Substring(0, eq);
          var option = options.FirstOrDefault(o => o.Attribute.Position == null && o.Attribute.Name == name)
                       ?? throw new CommandLineException($"Unknown option '{token.Text}'");
          if (value == null && !(option.Attribute is BoolOptionAttribute))
          {
            if (++i == tokens.Count) throw new CommandLineException($"Option '--{name}' needs a value");
            value = tokens[i].Text;
          }
          option.Set(targets, value ?? "true");
          given.Add(option);
          continue;
        }

        var positional = options.FirstOrDefault(o => o.Attribute.Position == position)
                         ?? throw new CommandLineException($"Unexpected argument '{token.Text}'");
        positional.Set(targets, token.Text);
        given.Add(positional);
        position++;
        var tail = options.FirstOrDefault(o => o.Attribute.Position == position && o.Attribute is NonKeyedTailAttribute);
        if (tail != null)
        {
          var rest = commandLine.Substring(token.End).Trim();
          if (rest == "--" || rest.StartsWith("-- ")) rest = rest.Substring(2).TrimStart();
          tail.Set(targets, rest);
          given.Add(tail);
          break;
        }
      }

      foreach (var option in options.Where(o => !given.Contains(o)))
      {
        if (option.Attribute.IsRequired) throw new CommandLineException($"{option.Key} is required");
        if (option.Attribute is EnumOptionAttribute enumOption && enumOption.DefaultValue != null)
          option.Field.SetValue(targets[option.Field.DeclaringType], enumOption.DefaultValue);
      }
      return result;
    }

    private static IEnumerable<FieldInfo> SubOptionFields(Type type) =>
      type.GetFields().Where(f => f.IsDefined(typeof(SubOptionsAttribute)));

    private static IEnumerable<Option> Collect(Type type, string group)
    {
      foreach (var field in type.GetFields())
      {
        var attribute = field.GetCustomAttribute<OptionAttribute>();
        if (attribute != null)
          yield return new Option(field, attribute, group, field.GetCustomAttribute<OptionOrderAttribute>()?.Order ?? 0);
      }
      foreach (var sub in SubOptionFields(type))
        foreach (var option in Collect(sub.FieldType, sub.FieldType.GetCustomAttribute<AdvancedOptionsAttribute>()?.Group ?? group))
          yield return option;
    }

    private static string MakeHelp(Type type, List<Option> options)
    {
      var appName = type.GetCustomAttribute<AppNameAttribute>()?.Name ?? type.Name;
      var positional = options.Where(o => o.Attribute.Position != null).OrderBy(o => o.Attribute.Position).ToList();
      var help = new StringBuilder();
      help.AppendLine($"Usage: {appName} [options] {string.Join(" ", positional.Select(o => o.Attribute.IsRequired ? o.Key : $"[{o.Key}]"))}");
      foreach (var group in options.GroupBy(o => o.Group))
      {
        help.AppendLine().AppendLine(group.Key == null ? "Options:" : $"Advanced options ({group.Key}):");
        foreach (var option in group)
          help.AppendLine($"  {option.Key,-30} {option.Attribute.HelpText}");
      }
      if (positional.Any(o => o.Attribute is NonKeyedTailAttribute))
        help.AppendLine().AppendLine("Examples:")
          .AppendLine($"  {appName} {positional[0].Key} argument1 argument2")
          .AppendLine($"  {appName} -- -{positional[0].Key.Trim('<', '>')} -- -argument");
      return help.ToString();
    }

    private sealed class Option
    {
      public Option(FieldInfo field, OptionAttribute attribute, string group, int order)
      {
        Field = field;
        Attribute = attribute;
        Group = group;
        Order = order;
      }

      public FieldInfo Field { get; }
      public OptionAttribute Attribute { get; }
      public string Group { get; }
      public int Order { get; }

      public string Key
      {
        get
        {
          if (Attribute.Position != null) return Attribute.Name;
          if (Attribute is BoolOptionAttribute) return "--" + Attribute.Name;
          var value = Attribute is EnumOptionAttribute e ? string.Join("|", Enum.GetNames(e.EnumType)) : "path";
          return $"--{Attribute.Name}=<{value}>";
        }
      }

      public void Set(Dictionary<Type, object> targets, string text) =>
        Field.SetValue(targets[Field.DeclaringType], Convert(text));

      private object Convert(string text)
      {
        switch (Attribute)
        {
          case FileOptionAttribute file:
            var path = Parse(text);
            if (file.MustExist && !path.ExistsFile) throw new CommandLineException($"File '{text}' does not exist");
            return path;
          case DirectoryOptionAttribute directory:
            var folder = Parse(text);
            if (directory.MustExist && !folder.ExistsDirectory) throw new CommandLineException($"Directory '{text}' does not exist");
            return folder;
          case EnumOptionAttribute enumOption:
            var name = Enum.GetNames(enumOption.EnumType).FirstOrDefault(n => string.Equals(n, text, StringComparison.OrdinalIgnoreCase))
                       ?? throw new CommandLineException($"Invalid value '{text}' of {Key}");
            return Enum.Parse(enumOption.EnumType, name);
          case BoolOptionAttribute _:
            return bool.TryParse(text, out var flag) ? flag : throw new CommandLineException($"Invalid value '{text}' of {Key}");
          default:
            return text;
        }
      }

      private FileSystemPath Parse(string text)
      {
        try
        {
          return FileSystemPath.Parse(text);
        }
        catch (ArgumentException)
        {
          throw new CommandLineException($"Invalid path '{text}' of {Key}");
        }
      }
    }

    private struct Token
    {
      public string Text;
      public bool Quoted;
      public int End;
    }

    /// <summary>
    /// Splits at white space outside double quotes; a backslash escapes a quote.
    /// </summary>
    private static IEnumerable<Token> Tokenize(string commandLine)
    {
      var i = 0;
      while (true)
      {
        while (i < commandLine.Length && char.IsWhiteSpace(commandLine[i])) i++;
        if (i == commandLine.Length) yield break;
        var text = new StringBuilder();
        var quoted = false;
        var inQuotes = false;
        for (; i < commandLine.Length && (inQuotes || !char.IsWhiteSpace(commandLine[i])); i++)
        {
          var c = commandLine[i];
          if (c == '\\' && i + 1 < commandLine.Length && commandLine[i + 1] == '"')
            text.Append(commandLine[++i]);
          else if (c == '"')
          {
            inQuotes = !inQuotes;
            quoted = true;
          }
          else
            text.Append(c);
        }
        yield return new Token {Text = text.ToString(), Quoted = quoted, End = i};
      }
    }
  }
}
