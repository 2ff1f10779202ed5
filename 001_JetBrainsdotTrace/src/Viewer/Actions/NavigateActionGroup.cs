/*
 * Declares the Navigate group, which the View menu nests. It holds three separated runs of
 * commands: next and previous unfiltered node, next and previous interesting node, then sibling
 * and subtree-root moves.
 */
namespace JetBrains.dotTrace.Viewer.Actions
{
    using JetBrains.Application.UI.ActionSystem.ActionsRevised.Menu;
    using JetBrains.DotTrace.Features.Actions.Common;

    [ActionGroup(ActionGroupInsertStyles.InsertAround, Id = 4502, Text = "Navigate")]
    public class NavigateActionGroup : IAction
    {
        public NavigateActionGroup(
            NavigateNextUnfilteredNodeAction nextUnfiltered,
            NavigatePrevUnfilteredNodeAction prevUnfiltered,
            Separator s1,
            CallTreeNavigateNextInterestingNodeAction nextInteresting,
            NavigatePrevImportantNodeAction prevInteresting,
            Separator s2,
            Navigate2NextSiblingActionHandler nextSibling,
            Navigate2PrevSiblingActionHandler prevSibling,
            Navigate2SubtreeRootActionHandler subtreeRoot)
        {
        }
    }
}
