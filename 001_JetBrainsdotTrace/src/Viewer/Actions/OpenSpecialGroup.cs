/*
 * Declares the Open in new tab submenu used by the View menu. It lists three new-tab commands:
 * plain, merged, and a multi-root public functions tab. The constructor body is empty since the
 * parameters are the contents.
 */
namespace JetBrains.dotTrace.Viewer.Actions
{
    using JetBrains.Application.UI.ActionSystem.ActionsRevised.Menu;
    using JetBrains.dotTrace.SnapShotViews.Performance.Actions;

    [ActionGroup(ActionGroupInsertStyles.InsertAround, Text = "Open in new tab", Id = 7988)]
    public class OpenSpecialGroup : IAction
    {
        public OpenSpecialGroup(
            OpenNewTabActionHandler openNewTab,
            OpenNewTabMergedActionHandler openNewTabMerged,
            OpenNewMultirootPublicFunctionsTabActionHandler openNewMultirootPublicFunctions)
        {
        }
    }
}
