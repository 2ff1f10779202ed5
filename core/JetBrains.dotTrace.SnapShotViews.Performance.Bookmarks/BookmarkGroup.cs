using JetBrains.Application.UI.ActionSystem.ActionsRevised.Menu;

namespace JetBrains.dotTrace.SnapShotViews.Performance.Bookmarks
{
  /// <summary>
  /// The bookmarks of the selected calls.
  /// </summary>
  [ActionGroup("&Bookmarks", ActionGroupInsertStyles.Submenu)]
  public class BookmarkGroup : IAction
  {
  }
}
