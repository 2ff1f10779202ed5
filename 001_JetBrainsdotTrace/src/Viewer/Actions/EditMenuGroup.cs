/*
 * Declares the Edit menu group, whose constructor parameters, never used in the body, list its
 * items in order: filter and time-adjust commands, copy commands, bookmarks, search, opening a
 * file in Visual Studio, then marking an assembly as system.
 */
namespace JetBrains.dotTrace.Viewer.Actions
{
    using JetBrains.Application.UI.ActionSystem.ActionsRevised.Menu;
    using JetBrains.dotTrace.SnapShotViews.Performance.Actions;
    using JetBrains.dotTrace.SnapShotViews.Performance.AdjustTime;
    using JetBrains.dotTrace.SnapShotViews.Performance.Actions.Search;
    using JetBrains.dotTrace.SnapShotViews.Performance.Bookmarks;
    using JetBrains.dotTrace.SnapShotViews.Performance.Actions.ClipboardActions;
    using JetBrains.SourceView.ViewModels.Actions;

    [ActionGroup(ActionGroupInsertStyles.InsertAround, Text = "&Edit", Id = 5147)]
    public class EditMenuGroup : IAction
    {
        /// <summary>
        /// Separators sit after the time-adjust command and after the Visual Studio command;
        /// another break would need one more Separator parameter at the wanted position.
        /// </summary>
        public EditMenuGroup(
            AddFilterForNodeActionHandler addFilterForNode,
            AdjustTimeGroupActionHandler adjustTimeGroup,
            Separator sep2,
            CopySignatureToClipboardActionHandler copySignature,
            CopySubtreeToClipboardActionHandler copySubtree,
            BookmarkGroup bookmarkGroup,
            FindFunctionByNameActionHandler finder,
            OpenFileInVisualStudioActionHandler openFileInVisualStudio,
            Separator sep3,
            MarkAssemblyAsSystemActionHandler markAssemblyAsSystem)
        {
        }
    }
}
