using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using JetBrains.Application;
using JetBrains.Application.Parts;
using JetBrains.Lifetimes;
using JetBrains.SourceView.ViewModels.Data;
using JetBrains.Util;

namespace JetBrains.SourceView.SourceServices.Interface.TextEditor
{
  // These types carry the view's RangeType, so they live in this project beside it.

  /// <summary>
  /// A span of the text and the style it is shown in.
  /// </summary>
  public class HighlightedRange
  {
    public HighlightedRange(TextRange range, RangeType type)
    {
      Range = range;
      Type = type;
    }

    public TextRange Range { get; }
    public RangeType Type { get; }
  }

  public interface ILayoutMethodInfo
  {
    /// <summary>
    /// Where the method's declaration starts in the text; -1 when it was not found.
    /// </summary>
    int MethodStartOffset { get; }
    IEnumerable<HighlightedRange> Ranges { get; }
  }

  /// <summary>
  /// The styled spans of one source text.
  /// </summary>
  public interface ISourceLayout
  {
    IEnumerable<HighlightedRange> Ranges { get; }
    ILayoutMethodInfo GetLayoutMethodInfo(Lifetime lifetime, FunctionSignatureInfo method, TextRange[] methodRanges);
  }

  public sealed class LayoutProcessCodeWarning
  {
  }

  public interface ISourceService
  {
    ISourceLayout AnalyzeFile(Lifetime lifetime, FileSystemPath path, bool fileExists, string sourceCode);
  }

  /// <summary>
  /// Lays out C# text: comments, literals, preprocessor lines and keywords, and finds a method's
  /// declaration before its first measured range.
  /// </summary>
  [ShellComponent(Instantiation.DemandAnyThreadSafe)]
  public sealed class SourceService : ISourceService
  {
    private static readonly Regex ourTokens = new Regex(
      @"(?<c>//[^\r\n]*|/\*.*?\*/)|(?<l>@""(?:""""|[^""])*""|""(?:\\.|[^""\\\r\n])*""|'(?:\\.|[^'\\\r\n])+'|\b\d+\b)|(?<p>^[ \t]*#[^\r\n]*)|(?<k>\b(?:abstract|as|base|bool|break|case|catch|char|class|const|continue|default|delegate|do|double|else|enum|event|false|finally|for|foreach|if|in|int|interface|internal|is|long|namespace|new|null|object|out|override|private|protected|public|readonly|ref|return|sealed|static|string|struct|switch|this|throw|true|try|typeof|using|var|virtual|void|while)\b)",
      RegexOptions.Singleline | RegexOptions.Multiline);

    public ISourceLayout AnalyzeFile(Lifetime lifetime, FileSystemPath path, bool fileExists, string sourceCode) => new Layout(sourceCode);

    private sealed class Layout : ISourceLayout
    {
      private readonly string myText;

      public Layout(string text)
      {
        myText = text;
        Ranges = ourTokens.Matches(text).Cast<Match>().Select(m => new HighlightedRange(new TextRange(m.Index, m.Index + m.Length),
          m.Groups["c"].Success ? RangeType.Comment : m.Groups["l"].Success ? RangeType.Literal :
          m.Groups["p"].Success ? RangeType.Preprocessor : RangeType.Keyword)).ToList();
      }

      public IEnumerable<HighlightedRange> Ranges { get; }

      public ILayoutMethodInfo GetLayoutMethodInfo(Lifetime lifetime, FunctionSignatureInfo method, TextRange[] methodRanges)
      {
        var valid = methodRanges.Where(r => r.IsValid).ToList();
        var end = valid.Count > 0 ? valid.Min(r => r.StartOffset) : myText.Length;
        var start = method.Name == null ? -1 : myText.LastIndexOf(method.Name, end, System.StringComparison.Ordinal);
        return new MethodInfo(start, valid.Select(r => new HighlightedRange(r, RangeType.SelectedMethod)).ToList());
      }
    }

    private sealed class MethodInfo : ILayoutMethodInfo
    {
      public MethodInfo(int start, IEnumerable<HighlightedRange> ranges)
      {
        MethodStartOffset = start;
        Ranges = ranges;
      }

      public int MethodStartOffset { get; }
      public IEnumerable<HighlightedRange> Ranges { get; }
    }
  }
}
