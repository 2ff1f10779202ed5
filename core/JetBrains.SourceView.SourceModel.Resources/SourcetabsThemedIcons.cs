/*
 * Icon ids for the source view's tabs. Each nested class exposes one static IconId whose string is
 * its own class name.
 */
using JetBrains.UI.Icons;

namespace JetBrains.SourceView.SourceModel.Resources
{
  /// <summary>
  /// Icon ids of the source view's tabs.
  /// </summary>
  public static class SourcetabsThemedIcons
  {
    /// <summary>
    /// Each id is built once, at type initialization, through nameof, so renaming a class also
    /// changes its id.
    /// </summary>
    public sealed class SourceError { public static readonly IconId Id = new IconId(nameof(SourceError)); }
    public sealed class DecompCode { public static readonly IconId Id = new IconId(nameof(DecompCode)); }
    public sealed class DecompError { public static readonly IconId Id = new IconId(nameof(DecompError)); }
    public sealed class SourceCode { public static readonly IconId Id = new IconId(nameof(SourceCode)); }
    public sealed class SourceDownloading { public static readonly IconId Id = new IconId(nameof(SourceDownloading)); }
  }
}
