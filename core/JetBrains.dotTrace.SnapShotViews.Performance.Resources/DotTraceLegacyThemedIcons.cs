/*
 * Gives each viewer icon a nested class whose static Id is an IconId named after that class, so
 * code refers to an icon through its class.
 */
using JetBrains.UI.Icons;

namespace JetBrains.dotTrace.SnapShotViews.Performance.Resources
{
  /// <summary>
  /// The viewer's icons; each is a blank placeholder known by its name.
  /// </summary>
  public static class DotTraceLegacyThemedIcons
  {
    public sealed class OpenSnapshot
    {
      /// <summary>
      /// nameof ties the id to the class name, so renaming the class changes the id too.
      /// </summary>
      public static readonly IconId Id = new IconId(nameof(OpenSnapshot));
    }

    public sealed class SaveSnapshot
    {
      public static readonly IconId Id = new IconId(nameof(SaveSnapshot));
    }

    public sealed class CompareSnapshots
    {
      public static readonly IconId Id = new IconId(nameof(CompareSnapshots));
    }

    public sealed class ShowHideZeroPercent
    {
      public static readonly IconId Id = new IconId(nameof(ShowHideZeroPercent));
    }
  }
}
