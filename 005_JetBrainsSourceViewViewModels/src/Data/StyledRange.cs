using JetBrains.Util;

namespace JetBrains.SourceView.ViewModels.Data
{
  /// <summary>
  /// Pairs a text range with a RangeType for styling source view output.
  /// </summary>
  public class StyledRange
  {
    public StyledRange(TextRange range, RangeType type)
    {
      Range = range;
      Type = type;
    }

    /// <summary>
    /// The setter is internal so that PrepareData can shift or extend the range when it inserts
    /// text.
    /// </summary>
    public TextRange Range { get; internal set; }
    public RangeType Type { get; }
  }
}
