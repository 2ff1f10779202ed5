/*
 * Declares the viewer's Help menu as an action group whose items come from its constructor
 * parameters rather than from code in its body.
 */
namespace JetBrains.dotTrace.Viewer.Actions
{
    using JetBrains.Application.UI.ActionSystem.ActionsRevised.Menu;
    using JetBrains.Application.UI.Actions;
    using JetBrains.Common.UI.Shell;
    using JetBrains.UI.ActionSystem.Actions;
    using JetBrains.UI.StdApplicationUI;

    [ActionGroup(ActionGroupInsertStyles.InsertAround, Id = 5683, Text = "&Help")]
    public class DotTraceHelpActionGroup : IAction
    {
        /// <summary>
        /// The parameters are never stored or used here; the parameter list itself declares the
        /// menu's entries in order, with the two Separator parameters marking where breaks fall.
        /// </summary>
        public DotTraceHelpActionGroup(ShowEnterLicenseAction license, SubmitFeedbackOrReportBugAction submitFeedback,
                                       ProductPageAction productPage,
                                       JetBrains.Application.StdApplicationUI.About.AboutBoxAction about,
                                       Separator s1, DotTraceHelpContentsAction contents, Separator s2,
                                       Application.UI.ActionSystem.Actions.ShowLogAction showLog)
        {
        }
    }
}
