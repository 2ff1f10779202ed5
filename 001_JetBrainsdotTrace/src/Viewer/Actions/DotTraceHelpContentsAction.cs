/*
 * Defines the Online Help action, which passes the DotTraceHelp topic id to its HelpAction base
 * and adds no behaviour of its own.
 */
namespace JetBrains.dotTrace.Viewer.Actions
{
    using JetBrains.Application.Help;
    using JetBrains.Application.UI.ActionsRevised.Menu;
    using JetBrains.Attributes;
    using JetBrains.Common.UI.Shell;

    [ActionAttribute("Online Help", Id = 8657)]
    public class DotTraceHelpContentsAction : HelpAction
    {
        public DotTraceHelpContentsAction()
            : base(HelpIdEx.DotTraceHelp)
        {
        }
    }
}
