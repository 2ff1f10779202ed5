namespace JetBrains.Common.Util
{
  /// <summary>
  /// The value of a signal that carries nothing.
  /// </summary>
  public struct TVoid
  {
    public static readonly TVoid Instance = new TVoid();
  }

  public static class StringEx
  {
    /// <summary>
    /// Control characters as escapes, so the text stays on one line: "a\nb" gives "a\\nb".
    /// </summary>
    public static string EscapeControlChars(this string text) =>
      text.Replace("\\", "\\\\").Replace("\r", "\\r").Replace("\n", "\\n").Replace("\t", "\\t");
  }
}
